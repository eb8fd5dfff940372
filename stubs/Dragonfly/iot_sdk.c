/*
 * Stand-in for the native cloud IoT SDK (iot_sdk.dll) that AliTinyAPI calls. It keeps the message
 * listener, and each send, to COM or HID, hands the message straight back to that listener with
 * its type and text unchanged. Returns 0 when the message was delivered, -1 without a listener.
 */
#include <stdlib.h>
#include <string.h>

typedef void (*msg_listener)(int tiny_cmd_type, char *info);

static msg_listener listener;

void alipay_iot_tinycmd_set_msg_listener(msg_listener callback)
{
    listener = callback;
}

static int deliver(int tiny_cmd_type, const char *info)
{
    if (listener == NULL || info == NULL) return -1;
    char *copy = strdup(info);
    if (copy == NULL) return -1;
    listener(tiny_cmd_type, copy);
    free(copy);
    return 0;
}

int alipay_iot_tinycmd_COM_send_async(int tiny_cmd_type, const char *info)
{
    return deliver(tiny_cmd_type, info);
}

int alipay_iot_tinycmd_HID_send_async(int tiny_cmd_type, const char *info)
{
    return deliver(tiny_cmd_type, info);
}
