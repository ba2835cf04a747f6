#!/bin/sh
# Builds each folder of stubs/native into lib<folder>.so in the output folder given as $1
# (gcc; extra flags in the folder's file "flags"; other file names for the same library,
# one a line, in its file "aliases"). Rebuilds a library when one of its files is newer.
out="$1"
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$out"
for d in "$here"/*/; do
  [ -d "$d" ] || continue
  ls "$d"*.c >/dev/null 2>&1 || continue
  n=$(basename "$d")
  so="$out/lib$n.so"
  if [ ! -f "$so" ] || [ -n "$(find "$d" -newer "$so" -type f)" ]; then
    gcc -shared -fPIC -O1 -o "$so.tmp" "$d"*.c $(cat "$d/flags" 2>/dev/null) || exit 1
    mv -f "$so.tmp" "$so"
  fi
  if [ -f "$d/aliases" ]; then
    while read -r a; do [ -n "$a" ] && ln -sf "lib$n.so" "$out/$a"; done < "$d/aliases"
  fi
done
exit 0
