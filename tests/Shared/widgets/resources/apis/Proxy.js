window.proxyLoaded = true;
