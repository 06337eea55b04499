#!/usr/bin/env bash
# Builds the game, starts the asset server and the game server stand-ins on 127.0.0.1, runs the host (standard input
# passed through: select NAME | key KEYCODE | wait SECONDS | quit) and stops both servers when the host ends.
set -u
cd "$(dirname "$0")"
DATA="${CG_DATA:-data}"
mkdir -p "$DATA"

if ! dotnet build CrazyGuess.slnx -nologo >"$DATA/build.log" 2>&1; then
    grep -E "error|Error" "$DATA/build.log" >&2
    echo "build failed, see $DATA/build.log" >&2
    exit 1
fi

python3 -m http.server --bind 127.0.0.1 --directory stubs/assetserver 8471 >"$DATA/assetserver.log" 2>&1 &
ASSET_PID=$!
dotnet stubs/CGServer/bin/Debug/net10.0/CGServer.dll 5055 1.2.0 >"$DATA/cgserver.log" 2>&1 &
GAME_PID=$!
trap 'kill "$ASSET_PID" "$GAME_PID" 2>/dev/null; wait 2>/dev/null' EXIT

# 资源服务器起来之后再开始 (游戏启动时只请求一次)
for _ in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/8471) 2>/dev/null && break
    sleep 0.1
done

dotnet host/bin/Debug/net10.0/host.dll
