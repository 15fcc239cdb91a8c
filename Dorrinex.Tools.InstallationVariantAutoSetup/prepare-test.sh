#!/usr/bin/env bash
# Prepares a test run of the installation-variant program (005) in WORKDIR (default /tmp/variante):
#   WORKDIR/main      copy of testdata/main, the test main installation (reached as UNC path //WORKDIR/main),
#                     its addeploy.ini naming the deployment //WORKDIR/deploy
#   WORKDIR/deploy    deployment folder with the stand-in setup.exe (stubs/Setup) and its program files
#   WORKDIR/programm  the program with config/installationSettings.ini and shared/logs
#   WORKDIR/registry  Mono's registry for the run, with the HKLM\Software key Mono lacks
#   WORKDIR/emt       the Enterprise Manager's config folder (for the plug-in host example): its
#                     EnterpriseManager.ini names the main installation
# Then prints the commands to start it. Usage: prepare-test.sh [WORKDIR]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/.." && pwd)"
work="$(mkdir -p "${1:-/tmp/variante}" && cd "${1:-/tmp/variante}" && pwd)"

dotnet build "$root/Dorrinex.Tools.InstallationVariantAutoSetup" -v q -nologo >/dev/null
dotnet build "$root/stubs/Setup" -v q -nologo >/dev/null

rm -rf "$work/main" "$work/deploy" "$work/programm" "$work/lokal" "$work/registry" "$work/emt"
cp -r "$here/testdata/main" "$work/main"
# the main installation names its deployment (a mobile client's edit screen takes it from there)
sed -i "s|^DeploymentFolder=.*|DeploymentFolder=/$work/deploy|" "$work/main/config/deployment/addeploy.ini"
cp -r "$here/testdata/deploy" "$work/deploy"
cp "$root/stubs/Setup/bin/Debug/net48/setup.exe" "$work/deploy/setup.exe"
mkdir -p "$work/programm"
cp -r "$root/Dorrinex.Tools.InstallationVariantAutoSetup/bin/Debug/net48/." "$work/programm/"
mkdir -p "$work/programm/config" "$work/programm/shared/logs" "$work/registry/LocalMachine/software"

# UNC paths \\server\share\... are the folders /server/share/... on this machine: "/" + absolute path
cat > "$work/programm/config/installationSettings.ini" <<INI
[InstallPaths]
InstallDir=$work/lokal
MainInstallDir=/$work/main
DownloadDir=
[Deployment]
DeployDir=/$work/deploy
DeploymentActivated=1
[UpdateServer]
AutoInstall=1
LocalInstall=0
[Scheduler]
SchedulerHost=kanzlei-server
SchedulerPort=8100
INI

mkdir -p "$work/emt"
printf '[Konfiguration]\nInstallationPfad=/%s/main\n' "$work" > "$work/emt/EnterpriseManager.ini"

cat <<MSG
Vorbereitet in $work. Start:
  export MONO_REGISTRY_PATH=$work/registry MONO_IOMAP=all
  cd $work/programm && mono Dorrinex.Tools.InstallationVariantAutoSetup.exe -q      # stationär
  cd $work/programm && mono Dorrinex.Tools.InstallationVariantAutoSetup.exe -q -6   # mobil
Protokoll: $work/programm/shared/logs/EMTInstallationVariants.log
Plug-in im Host-Beispiel (001):
  export MONO_REGISTRY_PATH=$work/registry MONO_IOMAP=all EMT_CONFIG_PATH=$work/emt PATH=$root/stubs/Shell:\$PATH
  xvfb-run -a mono $root/examples/Examples/bin/Debug/net48/Examples.exe autoinstallation
MSG
