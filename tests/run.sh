#!/usr/bin/env bash
# Installs what the tests need, starts Xvfb and the loopback IMAP server, builds the program and the
# tests, and runs them under Mono.
set -e
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v Xvfb >/dev/null || ! command -v dovecot >/dev/null; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb dovecot-imapd
fi
rm -f /tmp/dalvelia-display
Xvfb -displayfd 3 -screen 0 1280x1024x24 3>/tmp/dalvelia-display >/dev/null 2>&1 &
trap "kill $! 2>/dev/null" EXIT
for i in $(seq 100); do [ -s /tmp/dalvelia-display ] && break; sleep 0.1; done
export DISPLAY=:$(cat /tmp/dalvelia-display)
bash tests/imap-server.sh
dotnet build tests/DalveLia.Tests/DalveLia.Tests.csproj
export MONO_IOMAP=all
set +e
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
  tests/DalveLia.Tests/bin/Debug/net48/DalveLia.Tests.dll -noshadow -parallel none | tee /tmp/dalvelia-tests.log
rc=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/dalvelia-tests.log | tail -1 |
  while read t e f s; do echo "tests: $((t - f - s)) passed, $((f + e)) failed, $s skipped"; done
exit $rc
