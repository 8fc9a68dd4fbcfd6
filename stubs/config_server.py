#!/usr/bin/env python3
"""Stand-in for the browser's configuration server, which can't be had here.

Listens on 127.0.0.1 at the port given first and answers GET /cubebrowserapi/serverlist with
the contents of the text file given second. The program reaches it as a proxy
(http_proxy=http://127.0.0.1:PORT): it asks for a tunnel to config.example:443 (CONNECT), which
ends here in TLS with the certificate and key files given third and fourth, and sends its GET
through it.

    python3 stubs/config_server.py 8901 stubs/serverlist.txt cert.pem key.pem
"""
import ssl
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

port, list_file, cert_file, key_file = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.load_cert_chain(cert_file, key_file)


class Handler(BaseHTTPRequestHandler):
    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.connection = tls.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile("rb")
        self.wfile = self.connection.makefile("wb")
        self.handle_one_request()
        self.close_connection = True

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
