#!/usr/bin/env bash
# すべてをビルドし、ngen.exe のスタンドインを Mono のランタイムフォルダへ入れて、すべてのテストを実行します。
set -eu
cd "$(dirname "$0")"
dotnet build All.slnx -c Release -v q -nologo
# NgenExec は ngen.exe を RuntimeEnvironment.GetRuntimeDirectory()（Mono では 4.5 の mscorlib.dll のフォルダ）から取る
runtime=$(dirname "$(readlink -f "$(command -v mono)")")/../lib/mono/4.5
cp stubs/ngen/bin/Release/ngen.exe "$runtime/ngen.exe"
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe
status=0
LANG=C.UTF-8 xvfb-run -a mono "$runner" tests/*/bin/Release/*.Tests.dll -noshadow -parallel none > test-output.txt 2>&1 || status=$?
cat test-output.txt
awk '/Total: /{gsub(",","");for(i=1;i<=NF;i++){if($i=="Total:")t+=$(i+1);if($i=="Failed:")f+=$(i+1);if($i=="Errors:")f+=$(i+1)}} END{print t-f " passed, " f " failed"}' test-output.txt
exit $status
