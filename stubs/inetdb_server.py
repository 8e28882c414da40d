#!/usr/bin/env python3
"""Stand-in für die Internet-Cache-Datenbank und die Archivliste von CS.net.

Kleiner HTTP-Server auf 127.0.0.1 (nur Python-Standardbibliothek). Er liest bei jeder
Anfrage die übergebene GPX-Datei (Pocket Query im Groundspeak-Format 1.0) und liefert:

  GET /db/<land>.zip   Zip-Archiv mit einer Textdatei <land>.txt: eine Zeile je Cache des
                       Landes im 13-Felder-Format, das frmLoadInetDB.ProcessLine liest
                       (<land> = groundspeak:country klein, Leerzeichen als '_', wie
                       Countries.DBFileName, z.B. germany.zip)
  GET /cslist.php      Archivliste für "Archiv-DB einlesen": "A;<WP>" archiviert,
                       "D;<WP>" deaktiviert (frmMain.mnuArchiveDB_Click)

Einstellungen (Params): InetDatabaseURL = http://127.0.0.1:<port>/db/
                        ArchiveDbURL    = http://127.0.0.1:<port>/cslist.php
Aufruf: python3 stubs/inetdb_server.py <pocketquery.gpx> [port]   (Port 0: frei wählen)
"""
import html
import io
import sys
import xml.etree.ElementTree as ET
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


def local(tag):
    return tag.rsplit('}', 1)[-1]


def read_caches(gpx):
    """Caches der GPX-Datei als Liste von dicts (nur Waypoints mit groundspeak:cache)."""
    caches = []
    for wpt in ET.parse(gpx).getroot():
        if local(wpt.tag) != 'wpt':
            continue
        c = {'lat': wpt.get('lat'), 'lon': wpt.get('lon')}
        for e in wpt:
            if local(e.tag) == 'name':
                c['wp'] = (e.text or '').strip()
            elif local(e.tag) == 'time':
                c['time'] = (e.text or '').strip()
            elif local(e.tag) == 'cache':
                c['id'] = e.get('id', '0')
                c['available'] = e.get('available', 'True').lower() == 'true'
                c['archived'] = e.get('archived', 'False').lower() == 'true'
                for f in e:
                    c[local(f.tag)] = (f.text or '').strip()
        if 'id' in c:
            caches.append(c)
    return caches


def db_line(c):
    """Eine Zeile im Format von frmLoadInetDB.ProcessLine (Felder durch Leerzeichen getrennt):
    ID "Name by Owner" Jahr Monat Tag Lat Lon "Typ" "Größe" Waypoint Status D T
    (ID und Status - V/D/A - liest CS.net nicht)."""
    y, m, d = c.get('time', '2000-01-01')[:10].split('-')
    name = html.escape(c.get('name', '') + ' by ' + c.get('owner', ''), quote=True)
    status = 'A' if c['archived'] else ('D' if not c['available'] else 'V')
    return ' '.join([c['id'], '"%s"' % name, str(int(y)), str(int(m)), str(int(d)),
                     c['lat'], c['lon'], '"%s"' % c.get('type', ''), '"%s"' % c.get('container', ''),
                     c['wp'], status, c.get('difficulty', '1'), c.get('terrain', '1')])


def country_file(country):
    return country.lower().replace(' ', '_') + '.zip'


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = self.path.split('?', 1)[0]
        caches = read_caches(self.server.gpx)
        if path.endswith('.zip'):
            fname = path.rsplit('/', 1)[-1]
            lines = [db_line(c) for c in caches if country_file(c.get('country', '')) == fname]
            buf = io.BytesIO()
            with zipfile.ZipFile(buf, 'w', zipfile.ZIP_DEFLATED) as z:
                z.writestr(fname[:-4] + '.txt', ('\r\n'.join(lines) + '\r\n').encode('utf-8'))
            self.answer(buf.getvalue(), 'application/zip')
        elif path.endswith('/cslist.php'):
            lines = [('A;' if c['archived'] else 'D;') + c['wp'] for c in caches
                     if c['archived'] or not c['available']]
            self.answer(('\r\n'.join(lines) + '\r\n').encode('cp1252'), 'text/plain; charset=windows-1252')
        else:
            self.send_error(404)

    def answer(self, body, ctype):
        self.send_response(200)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    if len(sys.argv) < 2:
        sys.exit(__doc__)
    srv = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[2]) if len(sys.argv) > 2 else 8402), Handler)
    srv.gpx = sys.argv[1]
    print('Stand-in bereit: http://127.0.0.1:%d/' % srv.server_port, flush=True)
    srv.serve_forever()


if __name__ == '__main__':
    main()
