#!/usr/bin/env bash
# Builds everything and runs the tests against a real OpenSSH server on 127.0.0.1, which this
# script starts with its own config, keys and account, and stops when the tests end.
set -eu
cd "$(dirname "$0")/.."
if [ ! -x /usr/sbin/sshd ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q openssh-server >/dev/null
fi
dir=$(mktemp -d)
trap 'kill "$(cat "$dir/sshd.pid")" 2>/dev/null; rm -rf "$dir"' EXIT

export DL_SSH_HOST=127.0.0.1 DL_SSH_USER=dltest DL_SSH_KEY="$dir/id"
DL_SSH_PASSWORD=$(head -c 18 /dev/urandom | base64 | tr -d '/+=')
DL_SSH_PORT=$((20000 + RANDOM % 40000))
while (exec 3<>"/dev/tcp/127.0.0.1/$DL_SSH_PORT") 2>/dev/null; do DL_SSH_PORT=$((20000 + RANDOM % 40000)); done
export DL_SSH_PASSWORD DL_SSH_PORT

home=/home/$DL_SSH_USER
id -u "$DL_SSH_USER" >/dev/null 2>&1 || useradd -m -d "$home" -s /bin/sh "$DL_SSH_USER"
echo "$DL_SSH_USER:$DL_SSH_PASSWORD" | chpasswd
ssh-keygen -q -t ed25519 -N '' -f "$dir/host"
ssh-keygen -q -t ed25519 -N '' -f "$dir/id"
mkdir -p "$home/.ssh"
cp "$dir/id.pub" "$home/.ssh/authorized_keys"
printf 'first log\n' >"$home/a.log"
printf 'second log\n' >"$home/b.log"
chown -R "$DL_SSH_USER:" "$home"

cat >"$dir/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port $DL_SSH_PORT
HostKey $dir/host
PidFile $dir/sshd.pid
PasswordAuthentication yes
PubkeyAuthentication yes
KbdInteractiveAuthentication no
UsePAM no
Subsystem sftp internal-sftp
CONF
mkdir -p /run/sshd
/usr/sbin/sshd -f "$dir/sshd_config"

dotnet test tests/Downloader.Tests
