#!/usr/bin/env bash
# The site: bash web/site.sh start | stop | test
#   start  lays out web/bin from the build, creates web/App_Data/backend.db from web/App_Data/*.sql when it is
#          missing, starts fastcgi-mono-server4 and nginx on 127.0.0.1 and prints the address
#   stop   stops both
#   test   builds, starts the site on a new database, runs the tests against it, stops it
set -eu
web=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$web")
run="$web/App_Data/run"
port=${PORT:-8080}
fastcgi=${FASTCGI_PORT:-9000}
export MONO_IOMAP=all

stop() {
    for name in nginx fastcgi; do
        if [ -f "$run/$name.pid" ]; then
            pid=$(cat "$run/$name.pid")
            kill "$pid" 2>/dev/null || true
            for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
            kill -9 "$pid" 2>/dev/null || true
            rm -f "$run/$name.pid"
        fi
    done
}

start() {
    stop
    mkdir -p "$web/bin" "$run" "$web/App_Data/backup"
    cp "$root"/Selberix.Controllers/bin/Debug/net48/*.dll "$web/bin/"
    if [ ! -f "$web/App_Data/backend.db" ]; then
        cat "$web"/App_Data/*.sql | sqlite3 "$web/App_Data/backend.db"
    fi
    (cd "$web"; nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:"$fastcgi" \
        > "$run/fastcgi.log" 2>&1 & echo $! > "$run/fastcgi.pid")
    sed -e "s#@WEB@#$web#g" -e "s#@RUN@#$run#g" -e "s#@PORT@#$port#g" -e "s#@FASTCGI@#$fastcgi#g" "$web/nginx.conf" > "$run/nginx.conf"
    nginx -e "$run/nginx-error.log" -c "$run/nginx.conf" -p "$run"
    for i in $(seq 1 60); do
        code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/Default/Index.aspx" || true)
        if [ "$code" != "502" ] && [ "$code" != "000" ]; then break; fi
        sleep 1
    done
    echo "site: http://127.0.0.1:$port/"
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test)
        dotnet build "$root/Backend.slnx"
        stop
        rm -f "$web/App_Data/backend.db"
        start
        status=0
        SITE="http://127.0.0.1:$port" dotnet test "$root/Backend.slnx" --no-build || status=$?
        stop
        exit $status ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
