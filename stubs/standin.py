"""Shared by the stand-ins of this folder: each ends when the process that started it ends."""
import os, threading, time


def end_with_parent():
    parent = os.getppid()

    def watch():
        while os.getppid() == parent:
            time.sleep(1)
        os._exit(0)

    threading.Thread(target=watch, daemon=True).start()
