#!/usr/bin/env bash
# Builds both programs, the stand-ins in stubs/ and the tests, lays the stand-ins beside the
# programs as they are used here, then runs the tests (skipped with --no-test).
set -eu
cd "$(dirname "$0")"
top=$PWD

mkdir -p stubs/bin
gcc -shared -fPIC -O2 -o stubs/bin/libuser32.so stubs/user32.c
gcc -shared -fPIC -O2 -o stubs/bin/libkernel32.so stubs/kernel32.c -ldl
gcc -shared -fPIC -O2 -o stubs/bin/libtransfer.so stubs/transfer.c
xbuild /nologo /v:minimal stubs/tpfwwkpg/tpfwwkpg.csproj
xbuild /nologo /v:minimal tests/Tests.csproj

# DriverDW, and its copy beside the tests: the Windows stand-ins and the sample conversions.
cp DriverDW/bin/Debug/DriverDW.exe.config tests/bin/Debug/
for bin in DriverDW/bin/Debug tests/bin/Debug; do
	cp stubs/bin/libuser32.so stubs/bin/libkernel32.so "$bin"/
	cp -r stubs/conversions/* "$bin"/
	cp stubs/tpfwwkpg/bin/Debug/tpfwwkpg.dll stubs/bin/libtransfer.so "$bin"/Engagement/
	cp stubs/bin/libtransfer.so "$bin"/TrialBalance/
done

# ConvertWorkpapersCS loads its converter from the folder of the stand-in tpfwwkpg.dll.
cat > ConvertWorkpapersCS/bin/Debug/ConvertWorkpapersCS.exe.config <<CONFIG
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <configSections>
    <sectionGroup name="applicationSettings" type="System.Configuration.ApplicationSettingsGroup, System">
      <section name="ConvertWorkpapersCS.Properties.Settings" type="System.Configuration.ClientSettingsSection, System"/>
    </sectionGroup>
  </configSections>
  <applicationSettings>
    <ConvertWorkpapersCS.Properties.Settings>
      <setting name="ConverterFolder" serializeAs="String">
        <value>$top/stubs/tpfwwkpg/bin/Debug</value>
      </setting>
    </ConvertWorkpapersCS.Properties.Settings>
  </applicationSettings>
</configuration>
CONFIG

[ "${1:-}" = --no-test ] && exit 0
cd tests/bin/Debug
xvfb-run -a -s "-screen 0 1024x768x24" nunit-console -nologo -noshadow Tests.dll
