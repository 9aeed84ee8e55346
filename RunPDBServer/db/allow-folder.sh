#!/bin/bash
# Lets the Firebird server (user "firebird") create, open and back up database files in the
# folder given as argument: the folder becomes group firebird, group-writable, and each folder
# above it that "firebird" cannot pass through gets o+x (pass through only, no listing).
set -eu
DIR="$1"
mkdir -p "$DIR"
DIR="$(cd "$DIR" && pwd)"
chgrp firebird "$DIR"
chmod g+rwxs "$DIR"
D="$DIR"
while [ "$D" != "/" ]; do
    runuser -u firebird -- test -x "$D" || chmod o+x "$D"
    D="$(dirname "$D")"
done
runuser -u firebird -- test -w "$DIR"
