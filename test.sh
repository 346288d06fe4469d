#!/bin/sh
# Installs what the build and the tests need (Debian packages), builds every project into bin/
# and runs the tests under Mono, with a virtual display and a CUPS printer named PDF.
set -e
cd "$(dirname "$0")"
[ "$(id -u)" = 0 ] && SUDO= || SUDO=sudo
$SUDO apt-get update -qq
$SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete libgdiplus xvfb xauth cups printer-driver-cups-pdf poppler-utils >/dev/null
pgrep -x cupsd >/dev/null || $SUDO cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
$SUDO lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
$SUDO lpadmin -d PDF
$SUDO lpadmin -p DANFE -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
dotnet build MeuVirtualMonitor.sln -nologo -v q
export MONO_IOMAP=all PATH="$PWD/stubs/Navegador:$PATH"
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" bin/MeuVirtualMonitor.Tests.dll -noshadow
