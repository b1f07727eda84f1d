#!/usr/bin/env bash
# Starts the label-queue service stand-in on https://localhost:8443 (or the URL given), with the
# certificate that setup.sh made in cert/. Build it first (the README's build or test command).
cd "$(dirname "$0")" && exec dotnet bin/Debug/net10.0/LabelQueueService.dll --urls "${1:-https://localhost:8443}"
