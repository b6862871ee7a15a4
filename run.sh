#!/usr/bin/env bash
# BusMap: "bash run.sh test" builds and runs the tests; "bash run.sh start" serves the site
# at http://127.0.0.1:8080/DefaultA.aspx. Both start MariaDB, load App_Data/BusMap.sql (the sample
# data, anew) and start the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:1433.
set -euo pipefail
cd "$(dirname "$0")"
site=$PWD/src/BusMap_v1/BusMap/BusMap
trap 'kill $(jobs -p) 2>/dev/null || true' EXIT
dotnet build -nologo -v q stubs/SqlServer
service mariadb start
mariadb < "$site/App_Data/BusMap.sql"
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 1433 &
timeout 30 bash -c 'until (: < /dev/tcp/127.0.0.1/1433) 2>/dev/null; do sleep 0.2; done'
if [ "${1:-}" = test ]; then
  dotnet build -nologo -v q tests/BusMap.Tests
  mono "$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")"xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/BusMap.Tests/bin/Debug/net48/BusMap.Tests.dll
else
  dotnet build -nologo -v q "$site/BusMap.csproj"
  fastcgi-mono-server4 /socket=tcp:127.0.0.1:9000 /applications=/:"$site" &
  nginx -g 'daemon off;' -c "$PWD/nginx.conf" &
  echo "BusMap: http://127.0.0.1:8080/DefaultA.aspx"
  wait
fi
