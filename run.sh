#!/usr/bin/env bash
# The start command: ./run.sh PROGRAM [ARGS...] starts _Original, ElriTra, LastFile, Prn4Defa
# or utilpok with its arguments in its working folder (its build output, where its data files
# are), with the host stand-ins of stubs/.
set -e
top=$(cd "$(dirname "$0")" && pwd)
case "$1" in
    _Original|ElriTra|Prn4Defa|utilpok) src=$1 ;;
    LastFile) src=Demo ;;
    *) echo "usage: ./run.sh _Original|ElriTra|LastFile|Prn4Defa|utilpok [ARGS...]" >&2; exit 2 ;;
esac
. "$top/stubs/host.sh"
out=$top/$src/bin/Debug/net48
[ -f "$out/$1.exe" ] || dotnet build "$top/$src" -nologo -v q
bash "$top/stubs/workdir.sh" "$1" "$out"
cd "$out"
prog=$1
shift
export LD_PRELOAD=$WINPATH
exec "$STUBS/bin/$prog" "$prog.exe" "$@"
