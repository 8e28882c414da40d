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
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

from gcserver import read_gpx  # derselbe GPX-Leser wie der Stand-in für geocaching.com


def db_line(c):
    """Eine Zeile im Format von frmLoadInetDB.ProcessLine (Felder durch Leerzeichen getrennt):
    ID "Name by Owner" Jahr Monat Tag Lat Lon "Typ" "Größe" Waypoint Status D T
    (ID und Status - V/D/A - liest CS.net nicht)."""
    d = c['hidden']
    # Name HTML-kodiert, Nicht-ASCII als Zeichenreferenz ('ö' trennt beim Lesen die Felder)
    name = html.escape(c['name'] + ' by ' + c['owner'], quote=True).encode('ascii', 'xmlcharrefreplace').decode('ascii')
    status = 'A' if c['archived'] else ('D' if not c['available'] else 'V')
    return ' '.join([c['id'], '"%s"' % name, str(d.year), str(d.month), str(d.day),
                     c['lat'], c['lon'], '"%s"' % c['type'], '"%s"' % c['size'],
                     c['wp'], status, c['difficulty'], c['terrain']])


def country_file(country):
    return country.lower().replace(' ', '_') + '.zip'


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = self.path.split('?', 1)[0]
        caches = read_gpx(self.server.gpx).values()
        if path.endswith('.zip'):
            fname = path.rsplit('/', 1)[-1]
            lines = [db_line(c) for c in caches if country_file(c['country']) == fname]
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
