# Stand-in for ext01, the face-feature consumer (run by ./proc as a process named ext01).
# Waits in Redis DB 4 for a new entry at the head of `testrcv`, reads its `rcvdat:<key>` hash and,
# when the picture it names is there, writes the result file beside the picture.
# Arguments: [result file name] (default FvCheckResult.txt); env REDIS_HOST (default 127.0.0.1).
result=${1:-FvCheckResult.txt}
cli() { redis-cli -h "${REDIS_HOST:-127.0.0.1}" -p 6379 -n 4 --raw "$@"; }
last=$(cli LINDEX testrcv 0)
while :; do
  key=$(cli LINDEX testrcv 0)
  if [ -n "$key" ] && [ "$key" != "$last" ]; then
    pic=$(cli HGET "rcvdat:$key" thumbnail_file_path | tr '\\' /)
    if [ -n "$pic" ] && [ -s "$pic" ]; then
      echo "$key" > "$(dirname "$pic")/$result"
      last=$key
    fi
  fi
  sleep 0.2
done
