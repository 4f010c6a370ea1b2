#!/bin/sh
# Starts or stops the cloud server stand-in (nginx.conf beside this script) on 127.0.0.1:18765.
#   cloud.sh start DIR   serves DIR/store (made when missing); returns once the server is up (its pid file is there)
#   cloud.sh stop DIR    stops it, if it runs
set -e
PATH="$PATH:/usr/sbin"
mkdir -p "$2/store" "$2/tmp"
dir=$(realpath "$2")
conf="$(dirname "$(realpath "$0")")/nginx.conf"
case "$1" in
    start) nginx -p "$dir/" -c "$conf"
        while [ ! -f "$dir/nginx.pid" ]; do sleep 0.1; done ;;
    stop) [ ! -f "$dir/nginx.pid" ] || nginx -p "$dir/" -c "$conf" -s stop
        while [ -f "$dir/nginx.pid" ]; do sleep 0.1; done ;;
    *) echo "usage: cloud.sh start|stop DIR" >&2; exit 1 ;;
esac
