#!/usr/bin/env bash
# Starts VELTETRA: builds it, then serves its web folder with fastcgi-mono-server4 behind nginx,
# both on 127.0.0.1. Port: first argument, else VELTETRA_PORT, else 8080 (FastCGI on the next port).
# VELTETRA_NO_BUILD=1 skips the build.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${1:-${VELTETRA_PORT:-8080}}
fcgi_port=$((port + 1))
web="$root/VeltetraWeb"
if [ "${VELTETRA_NO_BUILD:-}" != 1 ]; then
    dotnet build "$root/VELTETRA.slnx" -nologo -v quiet
fi
run=$(mktemp -d)
chmod 755 "$run"
sed -e "s|@RUN@|$run|g" -e "s|@PORT@|$port|g" -e "s|@FCGI_PORT@|$fcgi_port|g" -e "s|@WEB@|$web|g" \
    "$root/host/nginx.conf" > "$run/nginx.conf"
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$web"/ /socket=tcp:127.0.0.1:$fcgi_port &
fcgi=$!
nginx -c "$run/nginx.conf" &
web_server=$!
trap 'kill $fcgi $web_server 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "VELTETRA: http://127.0.0.1:$port/Default.aspx"
wait
