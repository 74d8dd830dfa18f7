#!/usr/bin/env python3
"""Stand-in for the Windows command interpreter (cmd.exe) running a .bat file.

Started as `cmd [/c] file.bat` (also from a `#!/usr/bin/env cmd` line, which is skipped), or
through a link named `X.bat` on PATH: then it runs `X.bat` in the working folder, which is how a
program's own Process.Start of a bare `X.bat` reaches it under Mono. It handles the lines the
programs write: `@`, `echo off`, `cls`, `rem`, `cd [/d] dir` (a folder that is not there is
reported and skipped), `set K=V` and `set "K=V"` (an empty value unsets; `set path=` turns `;` into
`:`), `exit [/b] [n]`, `%VAR%`, `%%`, `%~dp0`, `^` escapes, a `< file` redirect, and
external programs: a Windows path such as `C:\\PostgreSQL\\10\\bin\\pg_dump.exe` runs the program
of that name, without `.exe`, found on PATH (here the machine's PostgreSQL client programs), with
its arguments split as the Microsoft C runtime splits them.
"""
import os
import re
import shutil
import subprocess
import sys


def expand(line, batch):
    """Phase 1 of cmd: %%, %~dp0 and %NAME% (undefined names expand to nothing)."""
    def sub(m):
        t = m.group(0)
        if t == "%%":
            return "%"
        if t == "%~dp0":
            return os.path.dirname(os.path.abspath(batch)) + os.sep
        if m.group(1) is not None:
            name = m.group(1).upper()
            return next((v for k, v in os.environ.items() if k.upper() == name), "")
        return ""
    return re.sub(r"%%|%~dp0|%([^%\s]+)%|%", sub, line)


def unescape(line):
    """Phase 2: drops `^` escapes outside quotes and takes out a `< file` redirect."""
    out, stdin, quoted, i = "", None, False, 0
    while i < len(line):
        c = line[i]
        if c == "^" and not quoted and i + 1 < len(line):
            out += line[i + 1]
            i += 2
            continue
        if c == '"':
            quoted = not quoted
        elif c == "<" and not quoted:
            m = re.match(r'\s*("[^"]*"|[^\s"]+)', line[i + 1:])
            stdin = m.group(1).strip('"')
            i += 1 + m.end()
            continue
        out += c
        i += 1
    return out.strip(), stdin


def split_args(s):
    """The Microsoft C runtime's command-line splitting."""
    args, cur, has, quoted, i = [], "", False, False, 0
    while i < len(s):
        c = s[i]
        if c == "\\":
            n = len(s[i:]) - len(s[i:].lstrip("\\"))
            i += n
            if i < len(s) and s[i] == '"':
                cur += "\\" * (n // 2)
                if n % 2:
                    cur += '"'
                    i += 1
            else:
                cur += "\\" * n
            has = True
            continue
        if c == '"':
            if quoted and s[i + 1:i + 2] == '"':
                cur += '"'
                i += 1
            else:
                quoted = not quoted
            has = True
        elif c in " \t" and not quoted:
            if has:
                args.append(cur)
            cur, has = "", False
        else:
            cur += c
            has = True
        i += 1
    if has:
        args.append(cur)
    return args


def run(batch):
    with open(batch, encoding="utf-8", errors="replace") as f:
        lines = f.read().splitlines()
    if lines and lines[0].startswith("#!"):
        lines = lines[1:]
    level = 0
    for raw in lines:
        line = expand(raw.strip(), batch).lstrip("@").strip()
        word = re.split(r"[\s/]", line, maxsplit=1)[0].lower()
        rest = line[len(word):].strip()
        if word in ("", "cls", "rem", "echo"):
            continue
        if word == "cd":
            target = re.sub(r"^/d\s+", "", rest, flags=re.I).strip('"')
            if target and os.path.isdir(target):
                os.chdir(target)
            elif target:
                print("The system cannot find the path specified.", file=sys.stderr)
        elif word == "set":
            rest = unescape(rest)[0]
            body = rest[rest.index('"') + 1:rest.rindex('"')] if rest.startswith('"') else rest
            name, _, value = body.partition("=")
            name = next((k for k in os.environ if k.upper() == name.upper()), name)
            if name.upper() == "PATH":
                value = value.replace(";", os.pathsep)
            if value:
                os.environ[name] = value
            else:
                os.environ.pop(name, None)
        elif word == "exit":
            m = re.search(r"-?\d+", rest)
            return int(m.group(0)) if m else level
        else:
            text, stdin = unescape(line)
            argv = split_args(text)
            prog = re.split(r"[\\/]", argv[0])[-1]
            prog = prog[:-4] if prog.lower().endswith(".exe") else prog
            exe = shutil.which(prog)
            if exe is None:
                print("'%s' is not recognized as an internal or external command," % argv[0], file=sys.stderr)
                level = 9009
                continue
            if stdin:
                with open(stdin, "rb") as inp:
                    level = subprocess.call([exe] + argv[1:], stdin=inp)
            else:
                level = subprocess.call([exe] + argv[1:])
    return level


def main():
    me = os.path.basename(sys.argv[0])
    if me.lower().endswith(".bat"):
        batch = me
    else:
        rest = [a for a in sys.argv[1:] if not re.fullmatch(r"/\w", a)]
        batch = rest[0]
    if not os.path.isfile(batch):
        print("'%s' is not recognized as an internal or external command," % batch, file=sys.stderr)
        return 1
    return run(batch)


if __name__ == "__main__":
    sys.exit(main())
