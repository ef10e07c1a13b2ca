# Stands for the touch panel's FTP server: Debian's pyftpdlib on 127.0.0.1 with the user and
# password the code sends, passive mode and MS-DOS style listings ("<DIR>" marks a folder).
# Usage: /usr/bin/python3 stubs/ftp/server.py ROOT [PORT]   (ROOT holds ISIS/; prints the port)
import logging, os, sys, time
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.log import config_logging
from pyftpdlib.servers import FTPServer

class DosFS(AbstractedFS):
    def format_list(self, basedir, listing, ignore_err=True):
        for name in listing:
            path = os.path.join(basedir, name)
            st = self.lstat(path)
            size = "<DIR>         " if self.isdir(path) else str(st.st_size)
            when = time.strftime("%m-%d-%y  %I:%M%p", time.localtime(st.st_mtime))
            yield ("%s %20s %s\r\n" % (when, size, name)).encode("utf8")

authorizer = DummyAuthorizer()
authorizer.add_user("FTP_USERNAME", "FTP_PASSWORD", sys.argv[1], perm="elradfmw")
FTPHandler.authorizer, FTPHandler.abstracted_fs = authorizer, DosFS
server = FTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 0), FTPHandler)
print(server.address[1], flush=True)
config_logging(level=logging.WARNING)
server.serve_forever()
