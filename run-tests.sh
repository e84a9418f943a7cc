#!/usr/bin/env bash
# The test command: installs PostgreSQL from Debian's packages when it is missing, starts it,
# creates a fresh database from the schema, starts the stand-in web program and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
source ./db-setup.sh

dotnet build tests/VELRILOR.Tests
dotnet build stubs/StandInServer

# The ERP user that the stand-in accepts; the tests store the same user in TBL_SISTEM.
dotnet stubs/StandInServer/bin/Debug/net10.0/StandInServer.dll --urls http://127.0.0.1:5320 \
    --kullanici erp_test --sifre erp_sifre > /tmp/velrilor-standin.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null || true' EXIT
for i in $(seq 1 60); do
    (exec 3<> /dev/tcp/127.0.0.1/5320) 2> /dev/null && break
    sleep 0.5
done

# The public-IP page is reached through the standard proxy setting; calls to this machine go direct.
http_proxy=http://127.0.0.1:5320 no_proxy=127.0.0.1,localhost \
    dotnet test tests/VELRILOR.Tests --no-build
