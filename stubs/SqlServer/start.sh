#!/bin/sh
# Starts the SQL Server stand-in (TDS on 127.0.0.1, one SQLite file per database).
# Usage: stubs/SqlServer/start.sh [--port 1433] [--data DIR] [--user NAME --password PW] [--autocreate] [--verbose]
# Builds once into stubs/SqlServer/bin-run/ (rebuilt when a source is newer), then runs in the foreground.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dll="$here/bin-run/SqlServerStandIn.dll"
if [ ! -f "$dll" ] || [ -n "$(find "$here" -name '*.cs' -newer "$dll" -not -path '*/obj*' -not -path '*/bin*' | head -1)" ] || [ "$here/SqlServer.csproj" -nt "$dll" ]; then
  dotnet build "$here/SqlServer.csproj" -c Release -o "$here/bin-run" -p:ScratchName=run --nologo -v q >&2
fi
exec dotnet "$dll" "$@"
