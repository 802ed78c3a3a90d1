/*
 * Named byte codes for AGV-to-PC message kinds; the values do not follow declaration order.
 */
namespace SerialKommunikationAgv
{
    enum AgvToPc
    {
        ACK  = 0x06,
        REPORTPOSITION = 1,
        AGVREBOOTED = 2,
        DebugString = 5,
        DebugInt = 4,       // int32 32-bits
        DebugDouble = 3,
        DebugByte = 7,
        GetReflector = 8
    }
}
