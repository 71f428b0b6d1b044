#!/usr/bin/env bash
# Builds the Web API and serves it on http://127.0.0.1:8080 (nginx, in front of fastcgi-mono-server4
# on 127.0.0.1:9000) until it is stopped (Ctrl-C or SIGTERM).
set -e
cd "$(dirname "$0")"
dotnet build src/WebAppWebApi
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$PWD/src/WebAppWebApi" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c "$PWD/nginx.conf" -e stderr -g 'daemon off;' &
wait -n
