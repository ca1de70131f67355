#!/usr/bin/env bash
# End-to-end test: runs SerialSend and SerialReceive over a socat null-modem pair COM1 <-> COM2.
cd "$(dirname "$0")" && root=$PWD
for p in SerialReceive SerialSend; do dotnet build -v q --nologo $p >/dev/null || exit 1; done
rm -rf .test && mkdir .test && cd .test || exit 1
pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
socat pty,link=COM1,raw,echo=0 pty,link=COM2,raw,echo=0 & pids+=($!)
# Retries a command for up to 15 s.
waitfor() { for _ in $(seq 150); do "$@" && return; sleep 0.1; done; return 1; }
holds() { ls -l /proc/$1/fd 2>/dev/null | grep -q "$(readlink $2)$"; }
gone() { ! kill -0 $1 2>/dev/null; }
passed=0 failed=0
check() {
  if [ "$2" = "$3" ]; then passed=$((passed + 1)); echo "ok $1"
  else failed=$((failed + 1)); printf 'FAIL %s, got:\n%s\n' "$1" "$3"; fi
}
waitfor test -e COM2

cat COM2 > com2.out & com2=$!; pids+=($com2)
waitfor holds $com2 COM2
sent=$(timeout 60 dotnet "$root/SerialSend/bin/Debug/net10.0/SerialSend.dll")
sleep 1
kill $com2
check SerialSend "$(yes Send:1234567890 | head -10; yes 1234567890 | head -10)" "$sent
$(cat com2.out)"

mkfifo enter
dotnet "$root/SerialReceive/bin/Debug/net10.0/SerialReceive.dll" < enter > recv.out & recv=$!; pids+=($recv)
exec 3> enter
waitfor holds $recv COM2
for piece in 'one\n' 'tw' 'o\n' '\n' 'three\nfour\n'; do printf "$piece" > COM1; sleep 0.5; done
echo >&3
waitfor gone $recv
check SerialReceive "$(printf 'Recv:%s\n' one two '' three four)" "$(cat recv.out; gone $recv || echo still running)"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
