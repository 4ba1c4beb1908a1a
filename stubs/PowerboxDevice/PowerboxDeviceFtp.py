# Stand-in for the FTP server of a Powerbox device (part of stubs/PowerboxDevice, started by
# PowerboxDevice.exe once per device): serves the device's folder with Debian's python3-pyftpdlib,
# on the device's loopback address, to the logins that the Powerbox Manager and the ECU flasher send.
# Arguments: address port folder. It ends when its parent closes its standard input.
import logging
import os
import sys
import threading
import warnings

from pyftpdlib.authorizers import AuthenticationFailed, DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

# user -> passwords the code sends (003 FtpFileManagement, 005 flasher callers in 010); anonymous
# takes any password.
LOGINS = {
    "admin": ("1234", "user"),
    "ReLoad": ("ReLoad",),
}
PERMISSIONS = "elradfmwMT"


class DeviceAuthorizer(DummyAuthorizer):
    def validate_authentication(self, username, password, handler):
        if username == "anonymous":
            return
        if password not in LOGINS.get(username, ()):
            raise AuthenticationFailed("Authentication failed.")


def main():
    # Anonymous logins write too (the flasher logs in anonymously); quiet about it and the requests.
    warnings.filterwarnings("ignore")
    logging.basicConfig(level=logging.WARNING)
    address, port, folder = sys.argv[1], int(sys.argv[2]), sys.argv[3]
    authorizer = DeviceAuthorizer()
    authorizer.add_anonymous(folder, perm=PERMISSIONS)
    for user in LOGINS:
        authorizer.add_user(user, "", folder, perm=PERMISSIONS)

    handler = FTPHandler
    handler.authorizer = authorizer
    handler.banner = "Powerbox FTP"
    server = FTPServer((address, port), handler)

    def wait_for_parent():
        sys.stdin.read()
        os._exit(0)

    threading.Thread(target=wait_for_parent, daemon=True).start()
    print("ready", flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
