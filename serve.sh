#!/usr/bin/env bash
# Builds the guestbook and serves it at http://127.0.0.1:8080/Properties/Default.aspx:
# fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx (nginx.conf). "bash serve.sh stop" stops both.
# The server runs in the folder $DANE (default: dane/), where d:\wpisy.xml and d:\log.txt land.
set -e
repo=$(cd "$(dirname "$0")" && pwd)
dane=${DANE:-$repo/dane}
mkdir -p "$dane"
dane=$(cd "$dane" && pwd)
nginx_() { nginx -p "$repo/" -c nginx.conf -e "$dane/nginx.log" -g "pid $dane/nginx.pid;" "$@"; }
otwarty() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

if [ "${1:-}" = stop ]; then
  [ -f "$dane/nginx.pid" ] && nginx_ -s quit || true
  [ -f "$dane/fastcgi.pid" ] && kill "$(cat "$dane/fastcgi.pid")" 2>/dev/null || true
  rm -f "$dane/fastcgi.pid"
  while otwarty 8080 || otwarty 9000; do sleep 0.2; done
  exit 0
fi

dotnet build "$repo/src" -nologo -v q
fastcgi-mono-server4 --root="$dane" --applications="/:$repo/src" --socket=tcp:127.0.0.1:9000 \
  > "$dane/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$dane/fastcgi.pid"
until otwarty 9000; do kill -0 "$(cat "$dane/fastcgi.pid")" || exit 1; sleep 0.2; done
nginx_
echo "http://127.0.0.1:8080/Properties/Default.aspx"
