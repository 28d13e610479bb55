#!/usr/bin/env bash
# Starts one web app (007_PrilaTroWebViewer, 009_PelnoTroPrilaTroSamples or 010_WebHeartRate) on 127.0.0.1:
# builds the app's bin/ (its project writes its dlls there), writes an nginx config for the app's folder into a
# temporary folder, starts fastcgi-mono-server4 and nginx in front of it, prints the URL and stops both on Ctrl-C.
#   usage: web/serve.sh <app folder>
#   WEB_PORT / FASTCGI_PORT choose the ports (default: free ones); SERVE_NO_BUILD=1 skips the build.
set -eu
[ $# -eq 1 ] || { echo "usage: $0 <app folder>" >&2; exit 2; }
app="$(cd "$1" && pwd)"

if [ -z "${SERVE_NO_BUILD:-}" ]; then
    dotnet build "$app"/*.csproj -nologo -v q -clp:ErrorsOnly >&2
fi

# A port is free when nothing answers on it.
free_port() {
    local port
    while :; do
        port=$((20000 + RANDOM % 40000))
        if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
            echo "$port"
            return
        fi
    done
}
web_port="${WEB_PORT:-$(free_port)}"
fcgi_port="${FASTCGI_PORT:-$(free_port)}"
while [ "$fcgi_port" = "$web_port" ]; do fcgi_port="$(free_port)"; done

# The app's page: the viewer's host page or the WebForm1 of the other two.
page=Default.aspx
[ -f "$app/$page" ] || page=WebForm1.aspx

tmp="$(mktemp -d)"
fcgi_pid=""
nginx_pid=""
stop() {
    trap - INT TERM EXIT
    [ -n "$nginx_pid" ] && kill "$nginx_pid" 2>/dev/null
    [ -n "$fcgi_pid" ] && kill "$fcgi_pid" 2>/dev/null
    wait 2>/dev/null
    rm -rf "$tmp"
}
trap 'stop; exit 0' INT TERM
trap stop EXIT

# nginx's workers drop to an unprivileged user when the master runs as root; they then could not use the
# temporary folder, so they keep the current user.
user_line=""
[ "$(id -u)" -eq 0 ] && user_line="user root;"
cat >"$tmp/nginx.conf" <<EOF
$user_line
worker_processes 1;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $tmp/client_body;
    fastcgi_temp_path $tmp/fastcgi;
    proxy_temp_path $tmp/proxy;
    uwsgi_temp_path $tmp/uwsgi;
    scgi_temp_path $tmp/scgi;
    server {
        listen 127.0.0.1:$web_port;
        root $app;
        location = / {
            rewrite ^ /$page last;
        }
        location / {
            fastcgi_pass 127.0.0.1:$fcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
EOF

fastcgi-mono-server4 /applications=/:"$app"/ /socket=tcp:127.0.0.1:"$fcgi_port" >"$tmp/fastcgi.log" 2>&1 &
fcgi_pid=$!
nginx -c "$tmp/nginx.conf" -p "$tmp" -e "$tmp/error.log" -g "daemon off;" &
nginx_pid=$!

# Both listen before the URL is printed.
for port in "$fcgi_port" "$web_port"; do
    until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do
        kill -0 "$fcgi_pid" 2>/dev/null && kill -0 "$nginx_pid" 2>/dev/null || {
            echo "the host did not start:" >&2; cat "$tmp"/*.log >&2; exit 1; }
        sleep 0.2
    done
done
echo "http://127.0.0.1:$web_port/$page"
wait
