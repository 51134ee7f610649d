#!/bin/sh
# Test hosts for the configurator's internet check (not part of the program): a network
# namespace of the project's own, joined to this machine by a veth pair (host side
# 10.231.0.1/29, the other end up in the namespace). With nothing at 10.231.0.2 a ping times
# out: the PC is "offline" (as after setup). "online" puts 10.231.0.2 in the namespace, "offline" takes it away.
# The link is never brought down: the ping would then leave by the default route.
# Usage, as root: internet.sh setup|online|offline
NS=evnetro-inet
set -e
case "$1" in
setup)
    ip netns list | grep -qw "$NS" || ip netns add "$NS"
    if ! ip link show evnetro0 >/dev/null 2>&1; then
        ip link add evnetro0 type veth peer name evnetro1
        ip link set evnetro1 netns "$NS"
    fi
    ip addr replace 10.231.0.1/29 dev evnetro0
    ip link set evnetro0 up
    ip netns exec "$NS" ip link set evnetro1 up
    ip netns exec "$NS" ip addr del 10.231.0.2/29 dev evnetro1 2>/dev/null || true ;;
online)
    ip netns exec "$NS" ip addr replace 10.231.0.2/29 dev evnetro1 ;;
offline)
    ip netns exec "$NS" ip addr del 10.231.0.2/29 dev evnetro1 2>/dev/null || true ;;
*)
    echo "usage: $0 setup|online|offline" >&2; exit 2 ;;
esac
