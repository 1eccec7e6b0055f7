#!/usr/bin/env bash
# 支付宝服务器替身的启动脚本：在回环端口上启动 stubs/Alipay，让 COMMAND 经它访问支付宝的两个地址，结束后停掉它。
# 用法(先 dotnet build): stubs/with-alipay.sh COMMAND...  返回 COMMAND 的退出码。
dir=$(mktemp -d)
port=$((20000 + RANDOM % 20000))
dotnet "$(dirname "$0")/Alipay/bin/Debug/net10.0/Alipay.dll" "$port" "$dir/alipay.pem" &
pid=$!
trap 'kill $pid 2>/dev/null; rm -rf "$dir"' EXIT
while [ ! -s "$dir/alipay.pem" ]; do
  kill -0 $pid 2>/dev/null || { echo "stubs/Alipay did not start" >&2; exit 1; }
  sleep 0.2
done
HTTPS_PROXY=http://127.0.0.1:$port SSL_CERT_FILE="$dir/alipay.pem" "$@"
