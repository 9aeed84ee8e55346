#!/bin/bash
# Creates <target-folder>/IXVARIO.GDB (SQL dialect 1) from schema.sql and a seed file, through
# the Firebird server on localhost (setup-firebird.sh starts it), replacing an existing one.
# Usage: create-db.sh <target-folder> [seed-file]   (default seed: seed-ventilation.sql)
# The target folder is normally the folder of RunPDBServer.exe, e.g. <repo>/bin.
set -eu

HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
if [ $# -lt 1 ]; then
    echo "usage: $0 <target-folder> [seed-file]" >&2
    exit 2
fi
SEED="${2:-$HERE/seed-ventilation.sql}"
[ -f "$SEED" ] || SEED="$HERE/$SEED"
[ -f "$SEED" ] || { echo "seed file not found: ${2:-}" >&2; exit 2; }
SEED="$(cd "$(dirname "$SEED")" && pwd)/$(basename "$SEED")"

# The server (user "firebird") creates the file, so it must be able to write the folder.
"$HERE/allow-folder.sh" "$1"
TARGET="$(cd "$1" && pwd)"
DB="$TARGET/IXVARIO.GDB"
rm -f "$DB"

SCRIPT="$(mktemp)"
trap 'rm -f "$SCRIPT"' EXIT
cat > "$SCRIPT" <<EOF
SET SQL DIALECT 1;
CREATE DATABASE 'localhost:$DB' USER 'SYSDBA' PASSWORD 'CHANGE_ME' PAGE_SIZE 8192 DEFAULT CHARACTER SET NONE;
INPUT '$HERE/schema.sql';
COMMIT;
INPUT '$SEED';
COMMIT;
EOF
isql-fb -q -bail -i "$SCRIPT"
echo "created $DB (seed: $(basename "$SEED"))"
