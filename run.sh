#!/usr/bin/env bash
# Starts Norvovik under Mono with the stand-ins it needs: ./run.sh [switch args], e.g. ./run.sh /BILANS
#   NORVOVIK_SQL_PORT  port of the SQL Server stand-in (default 1433)
#   NORVOVIK_SVC_PORT  port of the remote-services stand-in (default 5080)
#   NORVOVIK_SMTP_PORT port of its SMTP receiver (default: the services port + 1)
#   NORVOVIK_WORK      working folder with the ini files and data (default work/run)
#   NORVOVIK_SCRATCH   build into bin-<name>/ (-p:ScratchName), so parallel builds don't collide
#   NORVOVIK_PREPARE_ONLY=1  only start the stand-ins and lay out the working folder (the tests use this)
# Needs an X display (DISPLAY; e.g. xvfb-run -a ./run.sh).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
sqlport=${NORVOVIK_SQL_PORT:-1433}
svcport=${NORVOVIK_SVC_PORT:-5080}
smtpport=${NORVOVIK_SMTP_PORT:-$((svcport + 1))}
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
# The company's test certificate (db/seed-demo.sql registers data/test-cert.p12) is made before the databases, so
# that its row in Sertifikati also holds it as Base64, as the program keeps a certificate it downloads.
mkdir -p "$work/data"
[ -f "$work/data/test-cert.p12" ] || "$root/stubs/Services/make-test-cert.sh" "$work/data" > /dev/null
# Addresses of remote services the program keeps in NorvovikSys.NorvovikSettings (scope G), pointing at the stand-in.
cat > "$work/seed-servisi.sql" <<SQL
UPDATE Sertifikati SET [Base64] = N'$(base64 -w0 "$work/data/test-cert.p12")' WHERE [Pib] = '02000001' AND [Stamp] = 1
GO
INSERT INTO NorvovikSettings ([Name], [Value], [ProviderName]) VALUES (N'Norvovik.Arhiva.Url', N'http://127.0.0.1:$svcport/', N'G')
GO
INSERT INTO NorvovikSettings ([Name], [Value], [ProviderName]) VALUES (N'Norvovik.BankovniRacuni.Url', N'http://127.0.0.1:$svcport/racuni/', N'G')
GO
INSERT INTO NorvovikSettings ([Name], [Value], [ProviderName]) VALUES (N'Norvovik.BankovniRacuni.Korisnik', N'racuni', N'G')
GO
INSERT INTO NorvovikSettings ([Name], [Value], [ProviderName]) VALUES (N'Norvovik.BankovniRacuni.Lozinka', N'racuni-lozinka', N'G')
GO
SQL
# The book's link to the store's 1C server (table Integracija, read by the trade-book sending), at the stand-in.
cat > "$work/seed-servisi-knjiga.sql" <<SQL
INSERT INTO Integracija ([Url], [Korisnik], [Lozinka], [ProdavnicaRefKey], [FirmaRefKey], [Pib], [TrgovackaKnjiga], [GlavnaKnjiga], [Aktivna])
VALUES (N'http://127.0.0.1:$svcport/tk/odata/standard.odata/', N'tk', N'tk-lozinka', N'5b0f7a52-1c3e-4d8a-9f00-000000000001', N'5b0f7a52-1c3e-4d8a-9f00-000000000002', N'02000001', 1, 1, 1)
GO
SQL
if ! listening "$sqlport"; then
  "$root/stubs/SqlServer/start.sh" --port "$sqlport" --data "$work/sqldata" \
    --init "NorvovikSys=$root/db/NorvovikSys.sql,$root/db/seed-demo.sql,$work/seed-servisi.sql" \
    --init "Knjiga0012025=$root/db/Knjiga.sql,$root/db/seed-demo-knjiga.sql,$work/seed-servisi-knjiga.sql" --init "Plate=$root/db/Plate.sql,$root/db/seed-demo-plate.sql" > "$work/sqlserver.log" 2>&1 &
  echo $! > "$work/sqlserver.pid"
fi
# Remote services stand-in (EFI, licence server, mail, vendor APIs), all on 127.0.0.1.
if ! listening "$svcport"; then
  (cd "$work" && exec dotnet "$root/stubs/Services/bin-run/Services.dll" --urls "http://127.0.0.1:$svcport" --Smtp:Port="$smtpport" > "$work/services.log" 2>&1) &
  echo $! > "$work/services.pid"
  svcstarted=1
fi
wait_port "$sqlport"; wait_port "$svcport"; [ -z "${svcstarted:-}" ] || wait_port "$smtpport"

# Working folder: under Mono c:\velritec\dldlokal.ini is a file of that literal name in the current folder.
cd "$work"
mkdir -p 'c:\velritec' data logs
# Under MONO_IOMAP a file opened as c:\velritec\x is looked up as c:/velritec/x, while Directory.Exists and
# CreateDirectory keep the literal name (e.g. PutBaze\Bilansi): both names are made the same folder.
[ -e 'c:/velritec' ] || { mkdir -p 'c:' && ln -s '../c:\velritec' 'c:/velritec'; }
# The year's folder of company databases (PutBaze\Godina), the default folder of the import forms.
mkdir -p 'c:\velritec/2025'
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
ImeBazePlata=Plate
KonekcijaPlate=Data Source=127.0.0.1,$sqlport;User ID=sa;Password=sa;Initial Catalog=
INI
[ -f 'c:\velritec\norvovik.ini' ] || cat > 'c:\velritec\norvovik.ini' <<INI
[Norvovik ProBaza]
SisBaza=127.0.0.1,$sqlport;Initial Catalog=NorvovikSys
KonekcijaSQL=User ID=sa;Password=sa
INI

# Fiscalisation against the EFI stand-in: the test company certificate (made above, not committed), the cash register
# of store 01 (db/seed-demo-knjiga.sql) and the program's user settings "Efi Tax adresa" (EfiTaxProduction), the
# invoice verification of QR codes (EfiTaxVerify) and the licence server's address (NorvovikLicencaServer; its
# stand-in always refuses), kept by Mono in
# $XDG_DATA_HOME/<AssemblyCompany>/Norvovik.exe_Url_<sha1 of the exe's file URL>/user.config.
[ -f data/fiskalSetting.json ] || cat > data/fiskalSetting.json <<JSON
[ { "pib": "02000001", "businessUnitCode": "bu001ob001", "tcrCode": "tc001ks001", "operaterCode": "op001ra001",
    "softwareCode": "rb172cj201", "kasa": "kasa1", "objekat": "01", "description": "Demo kasa", "demo": false } ]
JSON
export XDG_DATA_HOME="$work/local"
usercfg="$XDG_DATA_HOME/VelriTec.Application/Norvovik.exe_Url_$(printf 'file://%s' "$exe" | sha1sum | cut -c1-40)"
mkdir -p "$usercfg"
[ -f "$usercfg/user.config" ] || cat > "$usercfg/user.config" <<XML
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <configSections>
    <sectionGroup name="userSettings" type="System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089">
      <section name="Norvovik.Properties.Settings" type="System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" requirePermission="false" />
    </sectionGroup>
  </configSections>
  <userSettings>
    <Norvovik.Properties.Settings>
      <setting name="EfiTaxProduction" serializeAs="String">
        <value>http://127.0.0.1:$svcport/fs-v1</value>
      </setting>
      <setting name="EfiTaxVerify" serializeAs="String">
        <value>http://127.0.0.1:$svcport/ic/api/verifyInvoice</value>
      </setting>
      <setting name="NorvovikLicencaServer" serializeAs="String">
        <value>http://127.0.0.1:$svcport</value>
      </setting>
      <setting name="NorvovikLogerApiServer" serializeAs="String">
        <value>http://127.0.0.1:$svcport</value>
      </setting>
      <setting name="PosServer" serializeAs="String">
        <value>http://127.0.0.1:$svcport/pos</value>
      </setting>
      <setting name="PosIdentityServer" serializeAs="String">
        <value>http://127.0.0.1:$svcport/pos-id</value>
      </setting>
      <setting name="IrmsPortalServer" serializeAs="String">
        <value>http://127.0.0.1:$svcport/irms/public/</value>
      </setting>
    </Norvovik.Properties.Settings>
  </userSettings>
</configuration>
XML

# Mail: SMTP (System.Net.Mail) to the services stand-in's SMTP receiver, which stores each message in mail/;
# the AWS SES stand-in hands its raw messages to the same receiver, SendGrid goes to the stand-in's API.
# Password and ApiKey are stored encrypted by the program: left empty here, they keep its defaults.
# The program checks and reads c:\velritec\emailSettings.config under that literal name but MONO_IOMAP saves it in
# the folder c:\velritec: the literal name is a link to the file in the folder, so both are one file.
[ -L 'c:\velritec\emailSettings.config' ] || [ -e 'c:\velritec\emailSettings.config' ] || ln -s 'c:\velritec/emailSettings.config' 'c:\velritec\emailSettings.config'
[ -f 'c:\velritec/emailSettings.config' ] || cat > 'c:\velritec/emailSettings.config' <<XML
<?xml version="1.0" encoding="utf-8"?>
<EmailSettings xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
  <Server>127.0.0.1</Server>
  <User>demo@norvovik.example</User>
  <Password />
  <UseDefaultCred>false</UseDefaultCred>
  <From>demo@norvovik.example</From>
  <FromName>Demo d.o.o.</FromName>
  <ReplyTo />
  <Port>$smtpport</Port>
  <SSL>false</SSL>
  <Outlook>false</Outlook>
  <Smtp>true</Smtp>
  <SendGrid>false</SendGrid>
  <Aws>false</Aws>
  <ApiKey />
</EmailSettings>
XML
# The AWS profile the SES sender writes and reads is kept in the working folder.
export NORVOVIK_SES_SMTP="127.0.0.1:$smtpport" NORVOVIK_SENDGRID_URL="http://127.0.0.1:$svcport" AWS_SHARED_CREDENTIALS_FILE="$work/data/aws-credentials"
# Update check (FormUpdater, DnevnoAzuriranje): CaldaRel reads its programs from .\data\AplikacijeKonfiguracija.json;
# this program and the updater ask the services stand-in's update server, and this program's own version is read
# from the exe that runs. Installing an update (7-Zip, c:\/k:\VelriTec paths) needs Windows.
[ -f data/AplikacijeKonfiguracija.json ] || cat > data/AplikacijeKonfiguracija.json <<JSON
[ { "Naziv": "Norvovik", "DownloadUrl": "http://127.0.0.1:$svcport/api/update/", "KonfiguracijaEndpoint": "norvovik",
    "PutanjaLokal": "$exe", "PutanjaServer": "$exe" },
  { "Naziv": "CaldaRel", "DownloadUrl": "http://127.0.0.1:$svcport/api/update/", "KonfiguracijaEndpoint": "updater",
    "PutanjaLokal": "c:\\\\VelriTec\\\\CaldaRel\\\\CaldaRel.exe", "PutanjaServer": "k:\\\\VelriTec\\\\CaldaRel\\\\CaldaRel.exe" } ]
JSON
# Report layouts, opened relative to the working folder as Formulari\Izvestaji.flxr and Izvestaji\OsPS1.frx: File.Exists
# (and Mono without MONO_IOMAP) sees that literal name, MONO_IOMAP opens it in the folder Formulari/ or Izvestaji/.
for d in Formulari Izvestaji; do
  [ -e "$d" ] || ln -s "$root/src/Norvovik/$d" "$d"
  for f in "$root/src/Norvovik/$d"/*.flxr "$root/src/Norvovik/$d"/*.frx; do
    [ -e "$f" ] && ln -sfn "$f" "$d\\$(basename "$f")"
  done
done

[ -n "${NORVOVIK_PREPARE_ONLY:-}" ] && exit 0
# Mono maps the program's backslash paths (<exe dir>\Formulari\..., Izvestaji\...) to folders.
export MONO_IOMAP=all
# The program runs under its users' culture (Montenegrin, Latin: dates day.month.year, decimal comma); Mono takes
# it from LANG (sr_ME maps to Serbian Latin), and LC_ALL, even empty, would override it.
exec env -u LC_ALL LANG=sr_ME.UTF-8 mono "$exe" "$@"
