#!/usr/bin/env bash
# Lays the stand-ins that a program finds in its working folder: ./workdir.sh PROGRAM FOLDER
# ElriTra: Windows' own sounds (silent 16-bit WAVs under C:\Windows\Media) and the light
# controller, a socat pseudo-terminal linked as COM1 whose far end records what was sent in
# COM1.log. _Original: the browser stand-in chrome.exe where OpenWebSite looks first.
# utilpok: D, a link to the folder D:, where DriveInfo("D").IsReady looks under Mono (see
# winpath.c), so that drive D is ready exactly when D: is there.
stubs=$(cd "$(dirname "$0")" && pwd)
cd "$2" || exit 1
case "$1" in
ElriTra)
    mkdir -p C:/Windows/Media
    for n in "Windows Info.WAV" Alarm01.wav "Windows Ding.wav" ringout.wav; do
        [ -f "C:/Windows/Media/$n" ] || cp "$stubs/silent.wav" "C:/Windows/Media/$n"
    done
    if ! pgrep -f "link=$PWD/COM1," >/dev/null; then
        rm -f COM1
        (setsid socat -u "pty,raw,echo=0,link=$PWD/COM1" "OPEN:$PWD/COM1.log,creat,append" >/dev/null 2>&1 &)
        for i in $(seq 50); do [ -e COM1 ] && break; sleep 0.1; done
    fi ;;
_Original)
    mkdir -p "C:/Program Files/Google/Chrome/Application"
    cp "$stubs/chrome.exe" "C:/Program Files/Google/Chrome/Application/" ;;
utilpok)
    rmdir D 2>/dev/null; ln -sfn D: D ;;
esac
