#!/bin/sh
# Installs what Back end needs, starts MariaDB with the Stocks database, builds the three parts
# and serves StockTicker at http://localhost/StockTicker/Service1.asmx.
set -e
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive OLEDB_DATA_SOURCE=/run/mysqld/mysqld.sock
apt-get update
apt-get install -y mono-complete mariadb-server mono-fastcgi-server4 nginx-light
service mariadb start
mysql < Stocks.sql
for part in Stock*/; do dotnet build "$part"; done
pkill nginx || true
pkill -f fastcgi-mono-server4 || true
setsid fastcgi-mono-server4 /applications=/StockTicker:"$PWD/StockTicker" /socket=tcp:127.0.0.1:9000 >/dev/null 2>&1 &
nginx -c "$PWD/StockTicker/nginx.conf"
for i in $(seq 60); do curl -sf http://localhost/StockTicker/Service1.asmx?wsdl >/dev/null && exit; sleep 1; done
exit 1
