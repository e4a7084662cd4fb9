#!/bin/sh
# Stand-in for a publisher that reports its work on standard output, more of it than a pipe buffer holds.
seq 1 100000
