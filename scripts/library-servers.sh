#!/usr/bin/env bash
# Serves a library on this machine from one folder (default build/library, made from the test
# book): FTP (pyftpdlib, anonymous, writable) on 127.0.0.1:2121 and HTTP (Python's http.server)
# on 127.0.0.1:8000. Point the player at it with ServerHost=127.0.0.1 and ServerPort=2121 (and
# Update=http://127.0.0.1:8000/update.txt for the update file). Ctrl+C stops both.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
library=${1:-$root/build/library}
if [ ! -d "$library/1001" ]; then
  tmp=$(mktemp -d)
  bash "$root/scripts/test-book.sh" "$tmp" >/dev/null
  mkdir -p "$library"
  cp -r "$tmp"/Books/* "$library/"
  echo "version=1" > "$library/update.txt"
  rm -rf "$tmp"
fi
/usr/bin/python3 -m http.server 8000 --bind 127.0.0.1 --directory "$library" >/dev/null 2>&1 &
web=$!
trap 'kill $web 2>/dev/null' EXIT
echo "library in $library: ftp://127.0.0.1:2121 and http://127.0.0.1:8000"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$library"
