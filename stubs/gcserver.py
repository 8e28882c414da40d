#!/usr/bin/env python3
"""Stand-in for www.geocaching.com, img.geocaching.com, other image hosts and the
www.expedia.de maps, for "Beschreibungen laden" (frmLoadDescr) and GCParser.

It is an HTTP proxy on 127.0.0.1: the program's proxy settings (Params UseProxyServer=1,
ProxyServerAddress=127.0.0.1, ProxyServerPort=<port>) point at it, so requests arrive
with absolute URLs. It answers
  - http://www.geocaching.com/seek/cache_details.aspx?wp=GC...  with a cache page rendered
    from the caches of the given pocket-query GPX file(s), with the markers GCParser.Parse reads;
  - the gallery images (img.geocaching.com/cache/...) and remote images that the cache
    descriptions reference, with PNG images it makes (size from the <img> tag's width/height);
  - http://www.expedia.de/pub/agent.dll?...&Size=w,h...  with a map image of that size.
Anything else gets 404.

Start: python3 stubs/gcserver.py --gpx caches.gpx [--gpx more.gpx] [--port 8080] --db cache.db
  --db: the program's database; the log-type icons come only from its Logtypes (Logtype_GC, Searchstring).
It prints "gcserver listening on 127.0.0.1:<port>" (port 0 = any free port).
"""
import argparse
import codecs
import hashlib
import html
import re
import sqlite3
import struct
import sys
import zlib
import xml.etree.ElementTree as ET
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs, quote

ICONS = "http://www.geocaching.com/images/icons/"
MONTHS = ["January", "February", "March", "April", "May", "June", "July", "August",
          "September", "October", "November", "December"]
IMG_TAG = re.compile(r"<img\b[^>]*>", re.I | re.S)


def attr(tag, name):
    m = re.search(r"\b" + name + r"\s*=\s*(\"([^\"]*)\"|'([^']*)')", tag, re.I)
    return (m.group(2) if m.group(2) is not None else m.group(3)) if m else ""


def local(tag):
    return tag.rsplit("}", 1)[-1]


def child(el, name):
    for c in el:
        if local(c.tag) == name:
            return c
    return None


def text(el, name, default=""):
    c = child(el, name) if el is not None else None
    return c.text or default if c is not None else default


def gpxdate(s):
    return datetime.strptime(s[:19], "%Y-%m-%dT%H:%M:%S") if s else datetime(2000, 1, 1)


def read_gpx(path):
    """Caches by waypoint, from a pocket-query GPX file (Groundspeak extension)."""
    caches = {}
    for wpt in ET.parse(path).getroot():
        if local(wpt.tag) != "wpt":
            continue
        gc = child(wpt, "cache")
        if gc is None:
            continue
        c = {"wp": text(wpt, "name").upper(), "lat": wpt.get("lat"), "lon": wpt.get("lon"),
             "hidden": gpxdate(text(wpt, "time")), "name": text(gc, "name"),
             "placed_by": text(gc, "placed_by"), "owner": text(gc, "owner"),
             "type": text(gc, "type"), "size": text(gc, "container", "Not chosen"),
             "difficulty": text(gc, "difficulty", "1"), "terrain": text(gc, "terrain", "1"),
             "country": text(gc, "country"), "state": text(gc, "state"),
             "hint": text(gc, "encoded_hints"), "logs": [], "bugs": [], "id": gc.get("id", "0"),
             "available": gc.get("available", "True").lower() == "true",
             "archived": gc.get("archived", "False").lower() == "true"}
        for part in ("short", "long"):
            d = child(gc, part + "_description")
            s = d.text or "" if d is not None else ""
            if d is not None and d.get("html", "False").lower() != "true":
                s = html.escape(s).replace("\n", "<br />")
            c[part] = s
        for log in child(gc, "logs") if child(gc, "logs") is not None else []:
            c["logs"].append({"date": gpxdate(text(log, "date")), "type": text(log, "type"),
                              "finder": text(log, "finder"), "id": log.get("id", "0"),
                              "text": text(log, "text")})
        c["logs"].sort(key=lambda l: l["date"], reverse=True)
        for tb in child(gc, "travelbugs") if child(gc, "travelbugs") is not None else []:
            c["bugs"].append({"id": tb.get("id", "0"), "ref": tb.get("ref", ""), "name": text(tb, "name")})
        caches[c["wp"]] = c
    return caches


def png(width, height, seed, pin=False):
    """A PNG image of the given size: a colour from the seed, a frame, a pin in the middle."""
    h = hashlib.md5(seed.encode()).digest()
    bg, fg = bytes(h[0:3]), bytes(255 - b for b in h[0:3])
    rows = []
    for y in range(height):
        row = bytearray()
        for x in range(width):
            edge = x in (0, width - 1) or y in (0, height - 1)
            mid = pin and abs(x - width // 2) < 3 and abs(y - height // 2) < 3
            row += fg if edge or mid else bg
        rows.append(b"\x00" + bytes(row))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(b"".join(rows))) + chunk(b"IEND", b""))


class Site:
    def __init__(self, gpx_files, db):
        self.caches = {}
        for f in gpx_files:
            self.caches.update(read_gpx(f))
        self.icons = {}
        con = sqlite3.connect(db)
        for name, url in con.execute("SELECT Logtype_GC, Searchstring FROM Logtypes"):
            if name and url:
                self.icons[name.lower()] = url
        con.close()
        # Bilder, auf die die Beschreibungen verweisen: URL (klein) -> (Breite, Höhe)
        self.images = {}
        for c in self.caches.values():
            c["gallery"] = []
            for tag in IMG_TAG.findall(c["short"] + c["long"]):
                src = attr(tag, "src")
                if not re.search(r"\.(jpg|gif|png)$", src, re.I):
                    continue
                size = (int(attr(tag, "width") or 64), int(attr(tag, "height") or 48))
                self.images[src.lower()] = size
                if "img.geocaching.com/cache" in src.lower():
                    c["gallery"].append((src, attr(tag, "alt") or src.rsplit("/", 1)[-1], attr(tag, "title")))

    def cache_page(self, c, decrypt):
        e = html.escape
        loc = (c["state"] + ", " if c["state"] else "") + c["country"]
        hint = c["hint"] if decrypt else codecs.encode(c["hint"], "rot13")
        out = ["<html><head><title>%s %s (%s) in %s created by %s</title></head>\r\n<body>"
               % (c["wp"], e(c["name"]), e(c["type"]), e(loc), e(c["owner"]))]
        out.append('<h2><img src="/images/WptTypes/sm/%s.gif" alt="%s" width="32" height="32" /> '
                   '<span id="ctl00_ContentBody_CacheName">%s</span></h2>'
                   % (e(c["type"].split()[0].lower()), e(c["type"]), e(c["name"])))
        out.append('<p><span id="ctl00_ContentBody_CacheOwner">by <a href="/profile/?u=%s">%s</a></span></p>'
                   % (quote(c["placed_by"]), e(c["placed_by"])))
        out.append('<div id="yui-g"><table><tr><td>Hidden : %d/%d/%d</td></tr>'
                   '<tr><td>Size: <img src="/images/icons/container/%s.gif" alt="Size: %s" /></td></tr>'
                   '<tr><td>Difficulty: <img src="/images/stars/d.gif" alt="%s out of 5" /></td></tr>'
                   '<tr><td>Terrain: <img src="/images/stars/t.gif" alt="%s out of 5" /></td></tr></table></div>'
                   % (c["hidden"].month, c["hidden"].day, c["hidden"].year, e(c["size"].lower()),
                      e(c["size"]), c["difficulty"], c["terrain"]))
        out.append('<p>%s %s</p>' % (c["lat"], c["lon"]))
        out.append('<span id="ctl00_ContentBody_ShortDescription">%s</span>' % c["short"])
        out.append('<span id="ctl00_ContentBody_LongDescription">%s</span>' % c["long"])
        out.append('<p><a id="ctl00_ContentBody_lnkDH" href="#">Decrypt</a></p>')
        out.append('<div id="div_hint">%s</div>' % e(hint).replace("\n", "<br>"))
        out.append('<div id="ctl00_ContentBody_lnkTravelBugs"><ul>')
        for tb in c["bugs"]:
            out.append('<li><a href="http://www.geocaching.com/track/details.aspx?guid=%s" class="lnk">'
                       '<img src="/images/wpttypes/sm/21.gif" /><span>%s</span></a></li>' % (e(tb["id"]), e(tb["name"])))
        out.append('</ul></div>')
        out.append('<div id="ctl00_ContentBody_uxFindLinksFoundByThisUser"></div><div class="CacheDetailNavigationWidget">')
        for src, name, descr in c["gallery"]:
            out.append('<a href="%s" rel="lightbox"><img src="/images/stockholm/16x16/images.gif" />%s</a><br />%s<br />'
                       % (e(src), e(name), e(descr)))
        out.append('<a href="/seek/gallery.aspx?wp=%s">Galerie</a></div>' % c["wp"])
        out.append('<div class="InformationWidget Clear"><span>%d logged visits</span></div>' % len(c["logs"]))
        out.append('<table class="LogsTable">')
        for log in c["logs"]:
            d = log["date"]
            out.append('<tr><td class="Nothing"><p class="logOwnerProfileName"><strong>'
                       '<a href="/profile/?guid=%s">%s</a></strong></p><p class="logOwnerStats">'
                       '<div class="FloatLeft"><div class="HalfLeft"><img src="%s" title="%s" /></div></div></p></td>'
                       '<td><span class="minorDetails LogDate">%s %d, %d</span><p class="LogText">%s</p></td></tr>\r\n'
                       % (log["id"], e(log["finder"]), e(self.icons.get(log["type"].lower(), ICONS + "icon_note.gif")),
                          e(log["type"]), MONTHS[d.month - 1], d.day, d.year,
                          e(log["text"]).replace("\n", "<br />")))
        out.append('</table>\r\n<p>Current Time: %s</p></body></html>' % datetime.now().strftime("%m/%d/%Y %H:%M:%S"))
        return "\r\n".join(out).encode("utf-8")

    def answer(self, url):
        """(Status, Content-Type, Inhalt) für eine angefragte URL"""
        u = urlsplit(url)
        host, path, q = u.hostname or "", u.path.lower(), parse_qs(u.query)
        if host.endswith("geocaching.com") and path == "/seek/cache_details.aspx":
            c = self.caches.get(q.get("wp", [""])[0].upper())
            if c:
                return 200, "text/html; charset=utf-8", self.cache_page(c, q.get("decrypt", [""])[0] == "y")
        elif host == "www.expedia.de" and path == "/pub/agent.dll":
            w, h = (int(v) for v in q.get("Size", ["300,220"])[0].split(","))
            return 200, "image/png", png(w, h, q.get("CenP", [""])[0], pin=True)
        elif url.lower() in self.images:
            w, h = self.images[url.lower()]
            return 200, "image/png", png(w, h, url.lower())
        return 404, "text/plain", b"not found"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = self.path if "://" in self.path else "http://" + self.headers.get("Host", "") + self.path
        status, ctype, body = self.server.site.answer(url)
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, fmt, *args):
        sys.stderr.write("gcserver: " + (fmt % args) + "\n")


def main():
    ap = argparse.ArgumentParser(description="Stand-in for geocaching.com pages, images and maps (HTTP proxy)")
    ap.add_argument("--gpx", action="append", required=True, help="pocket-query GPX file with the caches")
    ap.add_argument("--port", type=int, default=8080)
    ap.add_argument("--db", required=True, help="cache.db of the program (log-type icons from Logtypes)")
    a = ap.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    srv.site = Site(a.gpx, a.db)
    print("gcserver listening on 127.0.0.1:%d" % srv.server_address[1], flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
