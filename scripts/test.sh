#!/usr/bin/env bash
# Builds every part and runs the tests on this machine: installs the Debian packages when missing, starts MariaDB (the
# SQL Server stand-in) and the program (scripts/start.sh), then runs tests/ with dotnet test.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
if ! command -v mono >/dev/null || ! command -v mariadbd >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mariadb-server mono-fastcgi-server4 nginx-light
fi
dotnet build approved.sln
bash scripts/start.sh
dotnet test tests/approved.Tests.csproj --no-build
