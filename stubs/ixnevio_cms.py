#!/usr/bin/env python3
"""Stand-in for the IxneVio CMS web service (another program, an ASMX service on Windows).

It answers the two SOAP 1.1 calls the display server's proxy (CMEMServerLib/src/Reference.cs)
makes, at the proxy's URL path, on 127.0.0.1:
  GetLatestLayoutInfo  -> the newest .zip file in the folder: its name and its modification time
                          as UploadTime ("dd_MM_yy_HH_mm_ss");
  DownloadLayout       -> one chunk of the zip named in the IxneVioFileChunkDownloadReq XML, as
                          IxneVioFileChunkDownloadResp XML (512 KB chunks).
With --user and --password set, other credentials are answered with a failure.

    python3 stubs/ixnevio_cms.py --port 11460 --folder <folder of layout zips>
"""
import argparse
import base64
import datetime
import os
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

PATH = "/IxneVioCMS/IxneVioWebService.asmx"
TEMPURI = "http://tempuri.org/"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
CHUNK_SIZE = 512 * 1024


def envelope(method, result_xml):
    return ('<?xml version="1.0" encoding="utf-8"?>'
            '<soap:Envelope xmlns:soap="%s" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" '
            'xmlns:xsd="http://www.w3.org/2001/XMLSchema"><soap:Body>'
            '<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>'
            '</soap:Body></soap:Envelope>' % (SOAP, method, TEMPURI, method, result_xml, method, method))


def fields(**values):
    return "".join("<%s>%s</%s>" % (k, escape(str(v)), k) for k, v in values.items())


def boolean(value):
    return "true" if value else "false"


class CmsHandler(BaseHTTPRequestHandler):
    folder = "."
    user = None
    password = None

    def do_POST(self):
        if self.path != PATH:
            self.send_error(404)
            return
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        call = ET.fromstring(body).find("{%s}Body" % SOAP)[0]
        method = call.tag.split("}")[1]
        args = {child.tag.split("}")[1]: child.text or "" for child in call}
        if self.user is not None and (args.get("UserName") != self.user or args.get("Password") != self.password):
            result = self.failure(method, "Authentication failed")
        elif method == "GetLatestLayoutInfo":
            result = self.latest_layout_info()
        elif method == "DownloadLayout":
            result = self.download_layout(args.get("strXMLData", ""))
        else:
            self.send_error(400, "Unknown call " + method)
            return
        data = envelope(method, result).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def zips(self):
        names = [n for n in os.listdir(self.folder) if n.lower().endswith(".zip")]
        return sorted(names, key=lambda n: os.path.getmtime(os.path.join(self.folder, n)))

    def latest_layout_info(self):
        names = self.zips()
        if not names:
            return fields(IsSuccesfulResponse=boolean(True), Message="No layout uploaded", UploadTime="")
        name = names[-1]
        uploaded = datetime.datetime.fromtimestamp(os.path.getmtime(os.path.join(self.folder, name)))
        return fields(IsSuccesfulResponse=boolean(True), Message="", LayoutName=os.path.splitext(name)[0],
                      LayoutDescription="", LayoutPath=name, UploadTime=uploaded.strftime("%d_%m_%y_%H_%M_%S"))

    def download_layout(self, request_xml):
        request = ET.fromstring(request_xml)
        chunk = int(request.findtext("ChunkNumber", "0"))
        name = os.path.basename(request.findtext("FileName", ""))
        with open(os.path.join(self.folder, name), "rb") as f:
            f.seek(0, os.SEEK_END)
            length = f.tell()
            f.seek(chunk * CHUNK_SIZE)
            content = f.read(CHUNK_SIZE)
        response = ('<?xml version="1.0" encoding="utf-16"?><IxneVioFileChunkDownloadResp>%s</IxneVioFileChunkDownloadResp>'
                    % fields(IsSuccesfulResponse=boolean(True), Message="",
                             FileContent=base64.b64encode(content).decode("ascii"), FileName=name,
                             DestinationDirectory=request.findtext("DestinationDirectory", ""), FileLength=length,
                             HasBlocks=boolean((chunk + 1) * CHUNK_SIZE < length), ChunkNumber=chunk,
                             CurrentBuffLength=len(content)))
        return escape(response)

    def failure(self, method, message):
        if method == "DownloadLayout":
            return escape('<?xml version="1.0" encoding="utf-16"?><IxneVioFileChunkDownloadResp>%s</IxneVioFileChunkDownloadResp>'
                          % fields(IsSuccesfulResponse=boolean(False), Message=message))
        return fields(IsSuccesfulResponse=boolean(False), Message=message, UploadTime="")


def main():
    parser = argparse.ArgumentParser(description="IxneVio CMS stand-in")
    parser.add_argument("--port", type=int, default=11460)
    parser.add_argument("--folder", required=True)
    parser.add_argument("--user")
    parser.add_argument("--password")
    options = parser.parse_args()
    CmsHandler.folder = options.folder
    CmsHandler.user = options.user
    CmsHandler.password = options.password if options.user is not None else None
    ThreadingHTTPServer(("127.0.0.1", options.port), CmsHandler).serve_forever()


if __name__ == "__main__":
    main()
