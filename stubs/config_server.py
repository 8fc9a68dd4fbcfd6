#!/usr/bin/env python3
"""Stand-in for the browser's configuration server, which can't be had here.

Listens on 127.0.0.1 at the port given first and answers GET /cubebrowserapi/serverlist with
the contents of the text file given second. The program reaches it as a proxy
(http_proxy=http://127.0.0.1:PORT), so the request line holds the whole url.

    python3 stubs/config_server.py 8901 stubs/serverlist.txt
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

port, list_file = int(sys.argv[1]), sys.argv[2]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path != "/cubebrowserapi/serverlist":
            self.send_error(404)
            return
        with open(list_file, encoding="utf-8") as f:
            body = f.read().strip().encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", port), Handler).serve_forever()
