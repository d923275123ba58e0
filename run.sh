#!/usr/bin/env bash
# Starts Norvovik under Mono with the stand-ins it needs: ./run.sh [switch args], e.g. ./run.sh /BILANS
#   NORVOVIK_SQL_PORT  port of the SQL Server stand-in (default 1433)
#   NORVOVIK_SVC_PORT  port of the remote-services stand-in (default 5080)
#   NORVOVIK_WORK      working folder with the ini files and data (default work/run)
#   NORVOVIK_SCRATCH   build into bin-<name>/ (-p:ScratchName), so parallel builds don't collide
#   NORVOVIK_PREPARE_ONLY=1  only start the stand-ins and lay out the working folder (the tests use this)
# Needs an X display (DISPLAY; e.g. xvfb-run -a ./run.sh).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
sqlport=${NORVOVIK_SQL_PORT:-1433}
svcport=${NORVOVIK_SVC_PORT:-5080}
work=$(mkdir -p "${NORVOVIK_WORK:-$root/work/run}" && cd "${NORVOVIK_WORK:-$root/work/run}" && pwd)
scratch=${NORVOVIK_SCRATCH:-}
exe="$root/bin${scratch:+-$scratch}/Debug/net48/Norvovik.exe"

# Build when a source is newer than the program.
if [ -z "${NORVOVIK_PREPARE_ONLY:-}" ] && { [ ! -f "$exe" ] || [ -n "$(find "$root" -newer "$exe" \( -name '*.cs' -o -name '*.resx' -o -name '*.csproj' -o -name '*.c' -o -name '*.config' \) -not -path '*/bin*' -not -path '*/obj*' -not -path '*/stubs/SqlServer/*' -not -path '*/stubs/Services/*' -not -path '*/tests/*' | head -1)" ]; }; then
  dotnet build "$root/Norvovik.csproj" ${scratch:+-p:ScratchName=$scratch} --nologo -v q >&2
fi

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_port() { for _ in $(seq 1 600); do listening "$1" && return 0; sleep 0.2; done; echo "port $1 did not open" >&2; exit 1; }

# The stand-ins are built once into their bin-run folders (again when a source is newer), one build at a time.
newer() { [ ! -f "$1" ] || [ -n "$(find "$2" \( -name '*.cs' -o -name '*.csproj' \) -newer "$1" -not -path '*/obj*' -not -path '*/bin*' | head -1)" ]; }
if newer "$root/stubs/SqlServer/bin-run/SqlServerStandIn.dll" "$root/stubs/SqlServer"; then
  flock "$root/stubs/.build.lock" dotnet build "$root/stubs/SqlServer/SqlServer.csproj" -c Release -o "$root/stubs/SqlServer/bin-run" -p:ScratchName=run --nologo -v q >&2
fi
if newer "$root/stubs/Services/bin-run/Services.dll" "$root/stubs/Services"; then
  flock "$root/stubs/.build.lock" dotnet build "$root/stubs/Services/Services.csproj" -o "$root/stubs/Services/bin-run" -p:ScratchName=run --nologo -v q >&2
fi

# SQL Server stand-in, with NorvovikSys, the book DB of firm 001 / 2025 and the payroll DB made from db/ when missing.
if ! listening "$sqlport"; then
  "$root/stubs/SqlServer/start.sh" --port "$sqlport" --data "$work/sqldata" \
    --init "NorvovikSys=$root/db/NorvovikSys.sql,$root/db/seed-demo.sql" \
    --init "Knjiga0012025=$root/db/Knjiga.sql" --init "Plate=$root/db/Plate.sql" > "$work/sqlserver.log" 2>&1 &
  echo $! > "$work/sqlserver.pid"
fi
# Remote services stand-in (EFI, licence server, mail, vendor APIs), all on 127.0.0.1.
if ! listening "$svcport"; then
  (cd "$work" && exec dotnet "$root/stubs/Services/bin-run/Services.dll" --urls "http://127.0.0.1:$svcport" > "$work/services.log" 2>&1) &
  echo $! > "$work/services.pid"
fi
wait_port "$sqlport"; wait_port "$svcport"

# Working folder: under Mono c:\velritec\dldlokal.ini is a file of that literal name in the current folder.
cd "$work"
mkdir -p 'c:\velritec' data logs
[ -f 'c:\velritec\dldlokal.ini' ] || cat > 'c:\velritec\dldlokal.ini' <<INI
[SERVER]
MultiUser=0
[Norvovik ProSERVER]
PutBaze=c:\\velritec
SlovoServera=c
Mreza=False
ImeServera=
ImeSQLServera=127.0.0.1,$sqlport
[Norvovik ProBaza]
ImeBaze=127.0.0.1,$sqlport;Initial Catalog=Knjiga0012025
Knj=001
Godina=2025
[PlateBaza]
ImeBazePlata=127.0.0.1,$sqlport;Initial Catalog=Plate
KonekcijaPlate=User ID=sa;Password=sa
INI
[ -f 'c:\velritec\norvovik.ini' ] || cat > 'c:\velritec\norvovik.ini' <<INI
[Norvovik ProBaza]
SisBaza=127.0.0.1,$sqlport;Initial Catalog=NorvovikSys
KonekcijaSQL=User ID=sa;Password=sa
INI

[ -n "${NORVOVIK_PREPARE_ONLY:-}" ] && exit 0
exec mono "$exe" "$@"
