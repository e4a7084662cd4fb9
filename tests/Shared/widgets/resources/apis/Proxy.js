// The test widgets' page library (the widget SDK's own is not in the repository), written from the host's scripts:
// the proxy the host prepares and calls, and change() for a change the widget itself makes.
window.RenmenoCustomWidget = window.RenmenoCustomWidget || {};
window.RenmenoCustomWidget.proxy = {
    host: {},
    ready: false,
    hostPrepared: false,
    securityLevels: null,
    values: {},
    propertiesInfo: {},
    listeners: {},
    enumStatus: { SUCCESS: 0, INVALID_PROPERTY: 1, INVALID_COMMAND: 2, SECURITY_REQUIREMENT: 3, ACTION_DISABLED: 4 },
    statusMessages: { success: 'Success', invalidProperty: 'Invalid property', invalidCommand: 'Invalid command', securityRequirement: 'Security requirement', actionDisabled: 'Action disabled' },
    lastStatus: { resultCode: 0, message: 'Success' },
    notifyHostIsPrepared: function () { this.hostPrepared = true; },
    notifySecurityLevelsChanged: function (levels) { this.securityLevels = levels; },
    set: function (data) { this.values[data.propName] = data.value; },
    on: function (propName, listener) { this.listeners[propName] = listener; },
    change: function (propName, value) {
        this.values[propName] = value;
        if (this.listeners[propName]) this.listeners[propName]({ propName: propName, value: value });
    }
};
window.proxyLoaded = true;
