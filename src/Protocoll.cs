/*
 * Builds byte frames for commands to the AGV. CreateCommand wraps a payload as start byte 0x03,
 * the total frame length, an id byte, the payload and an XOR checksum. Each of the other methods
 * builds a payload that starts with its own opcode byte, followed by its arguments. Multi-byte
 * values are written with BitConverter in the host byte order.
 */
using System;
using System.Text;

namespace SerialKommunikationAgv
{
    static class Protocoll
    {
        public const byte STARTBYTE = 0x03;

        public static byte[] CreateCommand(byte pcToAgvId, byte[] data)
        {
            // Four framing bytes surround the payload. A payload longer than 251 bytes wraps the
            // length byte, because 256 casts to 0.
            byte[] command = new byte[data.Length + 4];

            command[0] = STARTBYTE;
            command[1] = (byte)(data.Length + 4);
            command[2] = pcToAgvId;

            byte kontrollSum = 0;

            kontrollSum ^= command[0];
            kontrollSum ^= command[1];
            kontrollSum ^= command[2];

            for (int i = 0; i < data.Length; i++)
            {
                command[i + 3] = data[i];
                kontrollSum ^= command[i + 3];
            }

            // The checksum XORs every earlier byte, so the XOR over the whole frame is 0; empty
            // data with id 0x01 gives 03 04 01 06.
            command[command.Length - 1] = kontrollSum;

            return command;
        }


        public static byte[] Ping()
        {
            return new byte[] { 0x01 };
        }

        public static byte[] SetServoPos(byte servoId, byte millisekunderGgrHundra)
        {
            // Three bytes: opcode 0x02, the servo id and millisekunderGgrHundra, all passed
            // through unchanged.
            return new byte[] { 0x02, servoId, millisekunderGgrHundra };
        }


        public static byte[] RunMotorsRawDataToMotorController(byte m1, byte m2)
        {
            return new byte[] { 0x03, m1, m2 };
        }

        public static byte[] RunServoSequence(byte sequenceId)
        {
            return new byte[] { 0x04, sequenceId };
        }

        public static byte[] NewWayPoint(int x, int y)
        {
            // Nine-byte payload: the opcode, then x and y as four bytes each.
            byte[] bytesX = BitConverter.GetBytes(x);
            byte[] bytesY = BitConverter.GetBytes(y);

            byte[] msg = { 0x05, bytesX[0], bytesX[1],bytesX[2],bytesX[3],
                               bytesY[0], bytesY[1],bytesY[2],bytesY[3] };

            return msg;
        }

        public static byte[] ActivateLaserStandby()
        {
            return new byte[] { 0x09 };
        }

        public static byte[] ActivateLaserPositioning()
        {
            return new byte[] { 0x0A };
        }


        public static byte[] GetpositionFromLaser()
        {
            return new byte[] { 0x0B };
        }

        public static byte[] ActivateLaserPositioningWithHighProfile()
        {
            return new byte[] { 0x0C };
        }


        public static byte[] RunServoWithoutAnimation(byte servoId, byte millisekunderGgrHundra)
        {
            return new byte[] { 0x0D, servoId, millisekunderGgrHundra };
        }

        public static byte[] RotateHere(int angle)
        {
            // Five bytes: the opcode, then the four bytes of the int32 angle.
            byte[] msg = BitConverter.GetBytes(angle);
            return new byte[] { 0x0E, msg[0], msg[1], msg[2], msg[3] };
        }

        public static byte[] SetRegulatorParameters(float KpV, float KpD, float hastighetsSkalning)
        {
            byte[] v1 = BitConverter.GetBytes(KpV);
            byte[] v2 = BitConverter.GetBytes(KpD);
            byte[] v3 = BitConverter.GetBytes(hastighetsSkalning);
            // Thirteen bytes: the opcode plus three single-precision floats of four bytes each.
            return new byte[] { 0x0F, v1[0], v1[1], v1[2], v1[3],
                                      v2[0], v2[1], v2[2], v2[3],
                                      v3[0], v3[1], v3[2], v3[3] };
        }

        public static byte[] EmergencyStop()
        {
            return new byte[] { 0x10 };
        }

        public static byte[] RunMotorsPercent(sbyte m1, sbyte m2)
        {
            // Casting to byte keeps the two's-complement bits, so -50 is sent as 0xCE.
            return new byte[] { 0x11, (byte)m1, (byte)m2 };
        }

        public static byte[] ActivateReflectorReporting()
        {
            return new byte[] { 0x12 };
        }
    }
}
