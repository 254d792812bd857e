#!/bin/sh
# Stand-in for the R installer's registry entry: sets HKLM\Software\R-core\R InstallPath in
# Mono's registry (honours MONO_REGISTRY_PATH) to this folder, whose bin/Rscript.exe hands on
# to the system's Rscript.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
cat > "$tmp/reg.cs" <<'CS'
class Reg { static void Main(string[] a) {
  Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\R-core\R", "InstallPath", a[0]); } }
CS
mcs -nologo -out:"$tmp/reg.exe" "$tmp/reg.cs"
mono "$tmp/reg.exe" "$dir"
