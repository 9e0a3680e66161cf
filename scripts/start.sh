#!/usr/bin/env bash
# Starts the program here: MariaDB with the schema and the start's data (scripts/db.sh), the web part's build, Mono's
# FastCGI server (127.0.0.1:9000) and nginx (127.0.0.1:8080), then prints the URL. `scripts/start.sh stop` stops what
# it started; a new start stops the previous one first. Logs and pids: .run/
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.run
web=$root/approved.Web
pages=/Frmapproved_approved
url=http://127.0.0.1:8080$pages/Default.aspx?MenuID=M01

stop() {
  if [ -f "$run/nginx/nginx.pid" ]; then kill "$(cat "$run/nginx/nginx.pid")" 2>/dev/null || true; rm -f "$run/nginx/nginx.pid"; fi
  if [ -f "$run/fastcgi.pid" ]; then kill -- "-$(cat "$run/fastcgi.pid")" 2>/dev/null || true; rm -f "$run/fastcgi.pid"; fi
  for _ in $(seq 40); do
    (exec 3<>/dev/tcp/127.0.0.1/9000) 2>/dev/null || (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null || return 0
    sleep 0.25
  done
}
stop
[ "${1:-}" = stop ] && exit 0

bash "$root/scripts/db.sh"
[ -f "$root/node_modules/jquery/dist/jquery.min.js" ] || (cd "$root" && npm install --no-audit --no-fund >/dev/null)
dotnet build "$web/approved.Web.csproj" -v q -nologo

mkdir -p "$run/tmp" "$run/nginx/tmp"
cd "$run"
TMPDIR=$run/tmp MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9000 \
  </dev/null >"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.pid"

cat >"$run/nginx/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log $run/nginx/access.log;
  client_body_temp_path $run/nginx/tmp/body;
  fastcgi_temp_path $run/nginx/tmp/fastcgi;
  proxy_temp_path $run/nginx/tmp/proxy;
  uwsgi_temp_path $run/nginx/tmp/uwsgi;
  scgi_temp_path $run/nginx/tmp/scgi;
  server {
    listen 127.0.0.1:8080;
    root $web;
    location = $pages/lib/jquery.min.js { alias $root/node_modules/jquery/dist/jquery.min.js; }
    location $pages/lib/stubs/ { alias $root/stubs/js/; }
    rewrite (?i)^$pages/(default\.aspx)?\$ $pages/default.aspx last;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_index default.aspx;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$run/nginx/nginx.conf" -p "$run/nginx" -e "$run/nginx/error.log"

for _ in $(seq 240); do
  if curl -fsS -o /dev/null "$url" 2>/dev/null; then echo "Open $url"; exit 0; fi
  sleep 0.5
done
echo "The program did not answer at $url; see $run/fastcgi.log and $run/nginx/error.log" >&2
exit 1
