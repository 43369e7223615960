#!/usr/bin/env bash
# LanroDex: `bash run.sh test` builds every part and runs the tests against the running site;
# `bash run.sh start` serves the site on http://127.0.0.1:8080/Login.aspx until Ctrl-C.
# Both install what is missing, start PostgreSQL with the schema, the SIP registrar and the site.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
SITE=$ROOT/004_LanroDex/src
RUN=$(mktemp -d /tmp/lanrodex.XXXXXX)
PIDS=()
PG_STARTED=

cleanup() {
    for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
    if [ -n "$PG_STARTED" ]; then pg_ctlcluster "$PG_STARTED" main stop || true; fi
}
trap cleanup EXIT
trap 'exit 130' INT TERM

install() {
    local missing=()
    for package in curl mono-complete mono-fastcgi-server4 nginx-light postgresql sip-tester; do
        dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
    fi
}

# The role and database named by Web.config's connection string, and the schema from App_Data.
database() {
    local version
    version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
    if ! pg_ctlcluster "$version" main status >/dev/null 2>&1; then
        pg_ctlcluster "$version" main start
        PG_STARTED=$version
    fi
    local sql="psql -v ON_ERROR_STOP=1 -qtA"
    su postgres -c "$sql -c \"SELECT 1 FROM pg_roles WHERE rolname = 'lanrodex'\"" | grep -q 1 ||
        su postgres -c "$sql -c \"CREATE ROLE lanrodex LOGIN PASSWORD 'lanrodex'\""
    su postgres -c "$sql -c \"SELECT 1 FROM pg_database WHERE datname = 'lanrodex'\"" | grep -q 1 ||
        su postgres -c "createdb -O lanrodex lanrodex"
    PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=lanrodex $sql -h 127.0.0.1 -U lanrodex -d lanrodex -f "$SITE/App_Data/LanroDex.sql"
}

# sipp as the registrar, checking the user name and password that SipConfig.xml gives the client.
registrar() {
    local config=$SITE/App_Data/SipConfig.xml
    sipp -sf stubs/registrar.xml -i 127.0.0.1 -p 5060 -nostdin \
        -key user "$(sed -n 's:.*<Username>\(.*\)</Username>.*:\1:p' "$config")" \
        -key password "$(sed -n 's:.*<Password>\(.*\)</Password>.*:\1:p' "$config")" \
        >"$RUN/sipp.log" 2>&1 &
    PIDS+=($!)
}

# fastcgi-mono-server4 behind nginx on 127.0.0.1:8080.
site() {
    fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
    PIDS+=($!)
    cat >"$RUN/nginx.conf" <<EOF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN;
    server {
        listen 127.0.0.1:8080;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
EOF
    nginx -c "$RUN/nginx.conf" -g 'daemon off;' &
    PIDS+=($!)
    for _ in $(seq 60); do
        if curl -sf -o /dev/null --max-time 60 http://127.0.0.1:8080/Login.aspx; then return 0; fi
        sleep 2
    done
    echo "the site did not answer; logs in $RUN" >&2
    tail -n 40 "$RUN"/*.log >&2
    return 1
}

case "${1:-}" in
    test | start) ;;
    *)
        echo "usage: bash run.sh test|start" >&2
        exit 2
        ;;
esac
install
dotnet build LanroDex.slnx
database
registrar
site
if [ "$1" = test ]; then
    dotnet test tests/LanroDex.Tests.csproj --no-build
else
    echo "LanroDex: http://127.0.0.1:8080/Login.aspx (Ctrl-C stops it)"
    wait
fi
