#!/usr/bin/env bash
# Starts Debian's dovecot on 127.0.0.1:$IMAP_PORT with one test user (test@localhost / secret),
# mail kept under $IMAP_ROOT with "/" between folder names; the upload tests point the program's
# server fields at it.
set -e
IMAP_ROOT=${IMAP_ROOT:-/tmp/dalvelia-imap}
IMAP_PORT=${IMAP_PORT:-10143}
if [ -f "$IMAP_ROOT/run/master.pid" ]; then
  pid=$(cat "$IMAP_ROOT/run/master.pid"); kill "$pid" 2>/dev/null || true
  for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
fi
rm -rf "$IMAP_ROOT"; mkdir -p "$IMAP_ROOT/run" "$IMAP_ROOT/mail"
chown nobody:nogroup "$IMAP_ROOT/mail"
echo "test@localhost:{PLAIN}secret" > "$IMAP_ROOT/passwd"
cat > "$IMAP_ROOT/dovecot.conf" <<CONF
base_dir = $IMAP_ROOT/run
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
first_valid_uid = 1
log_path = $IMAP_ROOT/dovecot.log
mail_location = maildir:$IMAP_ROOT/mail/%u:LAYOUT=fs
namespace inbox {
  inbox = yes
  separator = /
}
passdb {
  driver = passwd-file
  args = $IMAP_ROOT/passwd
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$IMAP_ROOT/mail/%u
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = $IMAP_PORT
  }
  inet_listener imaps {
    port = 0
  }
}
CONF
dovecot -c "$IMAP_ROOT/dovecot.conf" </dev/null >/dev/null 2>&1
