#!/bin/sh
# Stand-in for the publisher program: records the arguments it was started with in $PUBLISHED_ARGS.
printf '%s\n' "$@" > "$PUBLISHED_ARGS"
