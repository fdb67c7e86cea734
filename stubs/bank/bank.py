#!/usr/bin/env python3
"""Stand-in for the bank's authentication and ComfortLink web services (not the real bank).

    python3 stubs/bank/bank.py --port PORT --data DIR

Listens on 127.0.0.1 only, plain HTTP. DIR/contract.txt holds the contract password it accepts;
DIR/mt940/ and DIR/esr/ hold the account's documents, each file's name starting with its date
yyyyMMdd. What was fetched is kept in DIR/fetched.txt. Authentication answers plain SOAP and sets
a session cookie; ComfortLink answers every call as multipart/related MTOM.
"""
import argparse
import base64
import os
import uuid
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
SERVICE_NS = "http://services.ws.ibanking.server.dratevia.llb.veltatec.ch/"
sessions = set()


def local(tag):
    return tag.rsplit("}", 1)[-1]


def child_text(element, name, default=""):
    for e in element.iter():
        if local(e.tag) == name:
            return e.text or default
    return default


def envelope(body):
    return ('<soap:Envelope xmlns:soap="%s"><soap:Body>%s</soap:Body></soap:Envelope>' % (SOAP, body)).encode()


def response(operation, content, namespace=SERVICE_NS):
    return '<ns2:%sResponse xmlns:ns2="%s"><return>%s</return></ns2:%sResponse>' % (operation, namespace, content, operation)


def fault(message, code="soap:Server", err_code=1):
    detail = ('<ns2:ServiceException xmlns:ns2="%s"><errCode>%d</errCode><message>%s</message><severity>ERROR</severity>'
              '</ns2:ServiceException>' % (SERVICE_NS, err_code, escape(message)))
    return '<soap:Fault><faultcode>%s</faultcode><faultstring>%s</faultstring><detail>%s</detail></soap:Fault>' % (
        code, escape(message), detail)


DTA_TYPES = {"826", "827", "830", "832", "836", "837", "890"}


def dta_valid(data):
    """A plain check of a DTA file: 128-character segments (line breaks aside), each record's
    segments numbered 01, 02, ..., each record of a known transaction type, the last one 890."""
    text = data.decode("latin-1").replace("\r", "").replace("\n", "")
    segments = [text[i:i + 128] for i in range(0, len(text), 128)]
    if not segments or len(segments[-1]) != 128:
        return False
    types, expected = [], 1
    for segment in segments:
        if segment[:2] == "01":
            types.append(segment[48:51])
            expected = 1
        if segment[:2] != "%02d" % expected or types[-1] not in DTA_TYPES:
            return False
        expected += 1
    return types[-1] == "890" and types.count("890") == 1


class Bank:
    def __init__(self, data):
        self.data = data
        self.fetched_file = os.path.join(data, "fetched.txt")

    def contract(self):
        with open(os.path.join(self.data, "contract.txt")) as f:
            return f.read().strip()

    def fetched(self):
        if not os.path.exists(self.fetched_file):
            return set()
        with open(self.fetched_file) as f:
            return set(f.read().split())

    def documents(self, kind, query):
        """Returns the documents' bytes joined, and marks a not-fetched query's documents fetched."""
        folder = os.path.join(self.data, kind)
        names = sorted(os.listdir(folder)) if os.path.isdir(folder) else []
        fetched = self.fetched()
        if child_text(query, "documentFetchedQueryType") == "FETCHED":
            date_from = child_text(query, "fromDate")[:10].replace("-", "")
            date_to = child_text(query, "toDate")[:10].replace("-", "")
            chosen = [n for n in names if kind + "/" + n in fetched and date_from <= n[:8] <= date_to]
        else:
            chosen = [n for n in names if kind + "/" + n not in fetched]
            with open(self.fetched_file, "a") as f:
                f.writelines(kind + "/" + n + "\n" for n in chosen)
        content = b""
        for n in chosen:
            with open(os.path.join(folder, n), "rb") as f:
                content += f.read()
        return content


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        request = ET.fromstring(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        call = next(iter(request.find("{%s}Body" % SOAP)))
        operation, namespace = local(call.tag), call.tag[1:].split("}")[0]
        if operation == "authenticate":
            return self.authenticate(call, namespace)
        cookie = self.headers.get("Cookie", "")
        session = next((c.split("=", 1)[1] for c in cookie.split("; ") if c.startswith("SESSION=")), None)
        if session not in sessions:
            return self.mtom(500, fault("Not logged in.", err_code=401))
        if operation == "logout":
            sessions.discard(session)
            return self.mtom(200, response(operation, ""))
        kinds = {"getMT940File": "mt940", "getESRFile": "esr"}
        if operation in kinds:
            content = self.server.bank.documents(kinds[operation], call)
            if not content:
                items = "<items><key>documents</key><property>noResults</property><severity>INFO</severity></items>"
                return self.mtom(200, response(operation, items))
            include = '<fileData><xop:Include xmlns:xop="http://www.w3.org/2004/08/xop/include" href="cid:file"/></fileData>'
            return self.mtom(200, response(operation, include), content)
        if operation == "uploadDtaFile":
            data = base64.b64decode(child_text(call, "dtaData"))
            result = "SUCCESS" if dta_valid(data) else "ERROR_FILE"
            return self.mtom(200, response(operation, "<resultType>%s</resultType>" % result))
        return self.mtom(500, fault("Unknown operation %s." % operation, "soap:Client"))

    def authenticate(self, call, namespace):
        headers = {}
        if child_text(call, "password") == self.server.bank.contract():
            session = uuid.uuid4().hex
            sessions.add(session)
            headers["Set-Cookie"] = "SESSION=%s; Path=/" % session
            result = "OK"
        else:
            result = "INVALID_CREDENTIALS"
        content = "<resultType>%s</resultType>" % result
        self.send(200, "text/xml; charset=utf-8", envelope(response("authenticate", content, namespace)), headers)

    def mtom(self, status, body, attachment=None):
        boundary = "uuid:" + str(uuid.uuid4())
        parts = [(b'application/xop+xml; charset=UTF-8; type="text/xml"', b"<root.message>", envelope(body))]
        if attachment is not None:
            parts.append((b"application/octet-stream", b"<file>", attachment))
        data = b""
        for content_type, content_id, content in parts:
            data += (b"\r\n--" + boundary.encode() + b"\r\nContent-Type: " + content_type +
                     b"\r\nContent-Transfer-Encoding: binary\r\nContent-ID: " + content_id + b"\r\n\r\n" + content)
        data += b"\r\n--" + boundary.encode() + b"--"
        content_type = ('multipart/related; type="application/xop+xml"; boundary="%s"; start="<root.message>"; '
                        'start-info="text/xml"' % boundary)
        self.send(status, content_type, data)

    def send(self, status, content_type, data, headers=None):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        for name, value in (headers or {}).items():
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(data)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, required=True)
    parser.add_argument("--data", required=True)
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.bank = Bank(args.data)
    server.serve_forever()


if __name__ == "__main__":
    main()
