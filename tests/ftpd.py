# FTP server for the tests: pyftpdlib on 127.0.0.1 port 21, accounts a (password pa) and b (pb),
# each in its own folder under the folder given as the first argument.
import os
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

authorizer = DummyAuthorizer()
for user in ("a", "b"):
    home = os.path.join(sys.argv[1], user)
    os.makedirs(home, exist_ok=True)
    authorizer.add_user(user, "p" + user, home, perm="elradfmw")
FTPHandler.authorizer = authorizer
FTPServer(("127.0.0.1", 21), FTPHandler).serve_forever()
