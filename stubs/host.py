# Stand-in for the FendaTro host (a server that commands other machines, not rebuilt here).
from http.server import HTTPServer, SimpleHTTPRequestHandler


class Host(SimpleHTTPRequestHandler):
    def do_POST(self):
        print("registered", self.rfile.read(int(self.headers["Content-Length"])).decode(), flush=True)
        self.send_response(200)
        self.end_headers()


HTTPServer(("127.0.0.1", 8080), Host).serve_forever()
