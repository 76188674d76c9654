/* Stand-in for the phone's aygshell.dll: only SHOnPluginDataChange, which tells the home screen
   to reload a plugin's data. It prints the CLSID it was given and returns S_OK. */
#include <stdint.h>
#include <stdio.h>

typedef struct {
    uint32_t data1;
    uint16_t data2, data3;
    uint8_t data4[8];
} CLSID;

int SHOnPluginDataChange(const CLSID *clsid)
{
    const uint8_t *d = clsid->data4;
    printf("aygshell: plugin data changed {%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X}\n",
           clsid->data1, clsid->data2, clsid->data3, d[0], d[1], d[2], d[3], d[4], d[5], d[6], d[7]);
    fflush(stdout);
    return 0;
}
