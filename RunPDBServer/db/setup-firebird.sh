#!/bin/bash
# Starts Debian's Firebird 3 server (package firebird3.0-server) on 127.0.0.1:3050 and gives
# SYSDBA the password that Connection.cs uses (SYSDBA / CHANGE_ME). Also lets the server
# (which runs as user "firebird") create and open IXVARIO.GDB in the repo's bin/ folder.
# Run as root, no input. Safe to run again.
set -eu

NEW_PW="CHANGE_ME"
PWFILE=/etc/firebird/3.0/SYSDBA.password
CONF=/etc/firebird/3.0/firebird.conf
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
REPO="$(cd "$HERE/../.." && pwd)"

if ! [ -x /usr/sbin/fbguard ] || ! [ -x /usr/bin/isql-fb ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq firebird3.0-server firebird3.0-utils >/dev/null
fi

# Listen on the loopback only (the package's default), as the code connects to "localhost".
grep -qE '^RemoteBindAddress' "$CONF" || echo 'RemoteBindAddress = localhost' >> "$CONF"

# No systemd in a container: the SysV script starts fbguard, which starts the server.
service firebird3.0 start
for i in $(seq 1 30); do
    if (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; then break; fi
    sleep 1
done

# SYSDBA's password: already CHANGE_ME, or the random one the package wrote to $PWFILE.
if gsec -user SYSDBA -password "$NEW_PW" -display >/dev/null 2>&1; then
    echo "SYSDBA password already set"
else
    OLD_PW="$(sed -n 's/^ISC_PASSWORD="\{0,1\}\([^"]*\)"\{0,1\}$/\1/p' "$PWFILE")"
    gsec -user SYSDBA -password "$OLD_PW" -modify SYSDBA -pw "$NEW_PW"
    gsec -user SYSDBA -password "$NEW_PW" -display >/dev/null
    echo "SYSDBA password set"
fi
# Keep the package's password file in step with the security database.
sed -i "s/^ISC_PASSWORD=.*/ISC_PASSWORD=\"$NEW_PW\"/" "$PWFILE"

# The server runs as "firebird": let it create/open the database in <repo>/bin/.
"$HERE/allow-folder.sh" "$REPO/bin"
echo "Firebird 3 is running on 127.0.0.1:3050"
