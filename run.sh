#!/usr/bin/env bash
# H1003MT 顧客抽出一覧
#   bash run.sh test    入れるものを入れ、MariaDB を起こし、スキーマを入れ、ビルドしてテストする
#   bash run.sh start   同じ準備をしてプログラムを起動する(スキーマはまだないときだけ入れる)
set -euo pipefail
cd "$(dirname "$0")"
export PATH="$PATH:/usr/sbin:/sbin"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v mariadbd >/dev/null || need="$need mariadb-server"
if [ -n "$need" ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS MATE CHARACTER SET utf8mb4;
  CREATE USER IF NOT EXISTS 'h1003mt'@'localhost' IDENTIFIED BY 'h1003mt'; GRANT ALL ON MATE.* TO 'h1003mt'@'localhost';"
if [ "${1:-}" = test ] || ! mariadb MATE -e "SELECT 1 FROM MSGMF" >/dev/null 2>&1; then
  mariadb MATE < src/H1003MT.sql
fi
export MONO_IOMAP=all
if [ "${1:-}" = test ]; then
  dotnet build tests/H1003MT.Tests.csproj -nologo -v q
  xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/H1003MT.Tests.dll -noshadow -parallel none
else
  dotnet build src/H1003MT.csproj -nologo -v q
  if [ -n "${DISPLAY:-}" ]; then mono src/bin/Debug/net48/H1003MT.exe; else xvfb-run -a mono src/bin/Debug/net48/H1003MT.exe; fi
fi
