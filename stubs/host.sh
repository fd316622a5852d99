# Host stand-ins for what Windows gives these programs (sourced by run.sh and test.sh):
# builds the Windows-path library stubs/winpath.so, starts Xvfb on :99 for the display (with
# -noreset: else it resets when its last client leaves and refuses connections meanwhile) and
# Debian's CUPS with a few printer queues (PDF, PREVIEW, Office; nothing is printed),
# gives each program a copy of the Mono runtime named after it, in stubs/bin (under Windows a
# process is named after its exe, which ElriTra's single-copy check relies on; under Mono it
# is named after the runtime binary), and exports STUBS, DISPLAY, WINPATH (the library, for
# LD_PRELOAD), ALSA_CONFIG_PATH (the sound card, stubs/asound.conf) and PATH with stubs/
# first (cmd.exe).
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
[ "$stubs/winpath.so" -nt "$stubs/winpath.c" ] ||
    gcc -shared -fPIC -o "$stubs/winpath.so" "$stubs/winpath.c" -ldl
mkdir -p "$stubs/bin"
for p in _Original ElriTra LastFile Prn4Defa utilpok; do
    [ "$stubs/bin/$p" -nt /usr/bin/mono-sgen ] ||
        ln -f /usr/bin/mono-sgen "$stubs/bin/$p" 2>/dev/null || cp /usr/bin/mono-sgen "$stubs/bin/$p"
done
export STUBS=$stubs DISPLAY=:99 WINPATH=$stubs/winpath.so ALSA_CONFIG_PATH=$stubs/asound.conf PATH=$stubs:$PATH
if ! xdotool getdisplaygeometry >/dev/null 2>&1; then
    (setsid Xvfb :99 -screen 0 1280x1024x24 -noreset >/dev/null 2>&1 &)
    for i in $(seq 50); do xdotool getdisplaygeometry >/dev/null 2>&1 && break; sleep 0.2; done
fi
if ! lpstat -r 2>/dev/null | grep -q "scheduler is running"; then
    cupsd
    for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "scheduler is running" && break; sleep 0.2; done
fi
for q in PDF PREVIEW Office; do
    lpstat -p "$q" >/dev/null 2>&1 || lpadmin -p "$q" -E -v socket://127.0.0.1:9100 2>/dev/null || true
done
