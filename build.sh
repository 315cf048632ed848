#!/bin/bash
# Builds the pseudo-terminal shim and every project of the solution.
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/ptyshim/libptyshim.so stubs/ptyshim/ptyshim.c -ldl
dotnet build QuateTec.sln
