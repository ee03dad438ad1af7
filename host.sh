#!/bin/bash
# Starts or stops the web host: fastcgi-mono-server4 serving src/C8.x/Dev as /, behind nginx on 127.0.0.1.
# Usage: ./host.sh start | stop    (settings: PORT, default 8080; FASTCGI_PORT, default 9000)
set -euo pipefail
cd "$(dirname "$0")"

ROOT="$(pwd)"
WEB_ROOT="$ROOT/src/C8.x/Dev"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"
RUN="${TMPDIR:-/tmp}/welririx-host"

stop_host() {
	local pidFile
	for pidFile in "$RUN/nginx.pid" "$RUN/mono.pid"; do
		if [ -f "$pidFile" ]; then
			local pid
			pid="$(cat "$pidFile")"
			kill "$pid" 2>/dev/null || true
			for _ in $(seq 1 50); do
				kill -0 "$pid" 2>/dev/null || break
				sleep 0.2
			done
			rm -f "$pidFile"
		fi
	done
}

start_host() {
	stop_host
	if [ ! -f "$WEB_ROOT/bin/Welririx.Billing.dll" ]; then
		dotnet build src -nologo -v q
	fi
	./db-setup.sh

	mkdir -p "$RUN/logs"
	cat > "$RUN/nginx.conf" <<EOF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/logs/error.log;
events { worker_connections 64; }
http {
	access_log $RUN/logs/access.log;
	client_body_temp_path $RUN/client_body;
	fastcgi_temp_path $RUN/fastcgi;
	proxy_temp_path $RUN/proxy;
	client_max_body_size 20m;
	server {
		listen 127.0.0.1:$PORT;
		root $WEB_ROOT;
		location / {
			fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
		}
	}
}
EOF

	nohup fastcgi-mono-server4 "/applications=/:$WEB_ROOT/" "/socket=tcp:127.0.0.1:$FASTCGI_PORT" \
		> "$RUN/logs/mono.log" 2>&1 < /dev/null &
	echo $! > "$RUN/mono.pid"
	nginx -p "$RUN" -c "$RUN/nginx.conf" -e "$RUN/logs/error.log"

	local code
	for _ in $(seq 1 60); do
		code="$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/" || true)"
		if [ -n "$code" ] && [ "$code" != 000 ] && [ "$code" != 502 ] && [ "$code" != 504 ]; then
			echo "Host running on http://127.0.0.1:$PORT/"
			return 0
		fi
		sleep 1
	done
	echo "The host did not answer on http://127.0.0.1:$PORT/ (logs in $RUN/logs)" >&2
	return 1
}

case "${1:-}" in
	start) start_host ;;
	stop) stop_host ;;
	*) echo "Usage: $0 start|stop" >&2; exit 2 ;;
esac
