/*
 * Talks to the encoder bridge over a byte protocol in which every request shown starts with 0xB0
 * and ends with an XOR checksum of the preceding bytes. The reply lands in ReceiveBuffer or in a
 * fresh reply array. The two Get methods read single settings into correct4thHarmony and useSWQEP,
 * and ReadMultiturnNew reads a position. The Mt methods wrap a payload with
 * GenerateQuadrawCommandSendToMultiturn and send it through MTSendCommandGetResponse. Each
 * exchange first clears both buffers and discards the bridge's pending input and output, so stale
 * bytes are not taken as the reply.
 */
using System;
using NetCom;
using System.Linq;
using System.Windows.Forms;
using QuateTec;

namespace QuateTec
{
    public partial class SSiNCP
    {          
        /// <summary>
        /// Sends B0 0B 40 plus checksum and expects 7 bytes, the last being the XOR of the first
        /// six; on any failure it returns false and leaves correct4thHarmony unchanged.
        /// </summary>
        bool GetCorrect4thHarmony()
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();
            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0B;
            TransmitBuffer[2] = 0x40;
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

            int bytesToRead = 4 + 3;
            try
            {            
                int numberOfReceivedBytes = SendWithResponse(4, bytesToRead, 100, 80);
                if (!ParseResponse(numberOfReceivedBytes))
                {
                    return false;
                }
                if (numberOfReceivedBytes == bytesToRead && ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
                {
                    // Bytes 4 and 5 are swapped in place so that, on a little-endian machine, byte
                    // 4 becomes the high byte of the 16-bit value; any nonzero value sets the
                    // flag.
                    Array.Reverse(ReceiveBuffer, 4, 2);
                    if (BitConverter.ToUInt16(ReceiveBuffer, 4) == 0)
                    {
                        correct4thHarmony = false;
                    }
                    else
                    {
                        correct4thHarmony = true;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same exchange as GetCorrect4thHarmony but with selector 0x41, storing the result in
        /// useSWQEP.
        /// </summary>
        bool GetUseSWQEP()
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();
            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0B;
            TransmitBuffer[2] = 0x41;
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

            int bytesToRead = 4 + 3;
            try
            {              
                int numberOfReceivedBytes = SendWithResponse(4, bytesToRead, 100, 80);
                if (!ParseResponse(numberOfReceivedBytes))
                {
                    return false;
                }
                if (numberOfReceivedBytes == bytesToRead && ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
                {
                    Array.Reverse(ReceiveBuffer, 4, 2);
                    if (BitConverter.ToUInt16(ReceiveBuffer, 4) == 0)
                    {
                        useSWQEP = false;
                    }
                    else
                    {
                        useSWQEP = true;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns false and leaves MultiturnPosition at UInt32.MaxValue unless exactly 8 bytes
        /// arrive and ParseResponse accepts them; a USB disconnect is rethrown rather than
        /// swallowed.
        /// </summary>
        public bool ReadMultiturnNew(out UInt32 MultiturnPosition)
        {
            MultiturnPosition = UInt32.MaxValue; //приравнять к максимуму
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();
            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();
            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x16;
            TransmitBuffer[2] = 0x01;
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);


            int bytesToRead = 4 + 4;
            try
            {
                int numberOfReceivedBytes = SendWithResponse(4, bytesToRead, 50, 60);
                if ((bytesToRead == numberOfReceivedBytes) && ParseResponse(numberOfReceivedBytes))
                {       
                    byte b1 = ReceiveBuffer[6];
                    byte b2 = ReceiveBuffer[5];
                    byte b3 = ReceiveBuffer[4];
                    byte b4 = ReceiveBuffer[3];

                    // Byte 3 is the most significant: bytes 3..6 of 00 00 01 02 give 258.
                    MultiturnPosition = (UInt32)(b4 << 24 | b3 << 16 | b2 << 8 | b1);
                    return true;
                }
                return false;
            }
            catch(USBDisconnectedException ex)
            {
                throw ex;
            }
            catch(Exception)
            {
                return false;
            }           
        }

        //multi-turn
        byte[] GenerateQuadrawCommandSendToMultiturn(byte[] multiturnCommand, byte numberOfReceiveBytes, byte timeout)
        {
            // Builds the header B0 16 02, the payload length, the expected reply length and the
            // timeout, followed by the payload. No checksum is added here;
            // MTSendCommandGetResponse appends it.
            return new byte[] { 0xB0, 0x16, 0x02, (byte)multiturnCommand.Length, numberOfReceiveBytes, timeout }
                    .Concat(multiturnCommand).ToArray();
        }

        /// <summary>
        /// Отправляет команду, записывает response в массив
        /// Doesn't check response for errors, doesn't return empty
        /// </summary>                    
        /// <param name="TxBuffer">Квадра-команда для отправки на Мультиоборотник</param>
        /// <returns></returns>
        byte[] MTSendCommandGetResponse(byte[] TxBuffer, int bytesToRead, int SendTimeout, int ReceiveTimeout)
        {
            Clear_TransmitBuffer();// Clear variables

            Clear_ReceiveBuffer();
            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            // The LRC is the XOR of every byte, and the concatenation builds a new array, so the
            // caller's buffer is left as it was. For MtGetCounter the bytes B0 16 02 02 04 32 01
            // 01 give LRC 0x90.
            byte LRC = 0;
            for (int i = 0; i < TxBuffer.Length; i++)
            {
                LRC ^= TxBuffer[i];
            }
            TxBuffer = TxBuffer.Concat(new byte[] { LRC }).ToArray();

         
            // The reply array always has bytesToRead bytes; when the send fails or times out,
            // null is returned instead.
            byte[] Response = new byte[bytesToRead];
            try
            {
                encoderBridge.SendWithResponse(TxBuffer, TxBuffer.Length, Response, SendTimeout, ReceiveTimeout, bytesToRead);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user; the caller gets null.
                MessageBox.Show(ex.Message);
                return null;
            }
            return Response;
        }

        /// <summary>
        /// Requests 4 data bytes and expects a 9-byte reply, with the execution flag at byte 3 and
        /// the counter at bytes 4..7; both exchange timeouts are 150 ms.
        /// </summary>
        public bool MtGetCounter(out int MultiturnCounter)
        {
            MultiturnCounter = -1;
            byte[] Command = new byte[] { 0x01, 0x01 };
            byte NumRxBytes = 4;
            byte Timeout = 50;
            byte[] TxBuffer = GenerateQuadrawCommandSendToMultiturn(Command, NumRxBytes, Timeout);
            byte[] RxBuffer = MTSendCommandGetResponse(TxBuffer, NumRxBytes + 5, Timeout + 100, Timeout + 100); //9=4+5
            if (RxBuffer == null)
            {
                return false;
            }
            if (RxBuffer.Length == NumRxBytes+5)
            {
                byte data4 = RxBuffer[7];
                byte data3 = RxBuffer[6];
                byte data2 = RxBuffer[5];
                byte data1 = RxBuffer[4];
                if (RxBuffer[3] == 1) //if execution flag is SET - there's an error. Must be ZERO
                {
                    return false;
                }
                // Byte 4 is the most significant and the result is signed, so FF FF FF FE reads as
                // -2.
                MultiturnCounter = (data1 << 24 | data2 << 16 | data3 << 8 | data4);
                return true;
            }
            else return false;

        }
        /// <summary>
        /// Sends command 04 04 and expects one data byte in a 6-byte reply. It succeeds only if the
        /// Functions.Buffer_Checksum result matches the last byte, the length fits, byte 3 is not 1
        /// and the data byte is 4. Each failure except the last shows a message box.
        /// </summary>
        public bool MtReset()
        {
            byte[] Command = new byte[] { 0x04, 0x04 };
            byte NumRxBytes = 1;
            byte Timeout = 50;

            int expectedResponseLength = NumRxBytes + 5;

            byte[] TxBuffer = GenerateQuadrawCommandSendToMultiturn(Command, NumRxBytes, Timeout);
            byte[] RxBuffer = MTSendCommandGetResponse(TxBuffer, expectedResponseLength, Timeout + 100, Timeout + 100);
            if (RxBuffer == null)
            {
                MessageBox.Show("MtGetFWversion() failed:\nnull response", "Multi-turn");
                return false;
            }

            // Because MTSendCommandGetResponse returns an array of exactly the requested length,
            // indexing the last byte here stays in range.
            if (RxBuffer[expectedResponseLength - 1] != Functions.Buffer_Checksum(RxBuffer))
            {
                MessageBox.Show("MtGetFWversion() failed:\nWrong check-sum", "Multi-turn");
                return false;
            }

            if (RxBuffer.Length != expectedResponseLength)
            {
                MessageBox.Show("MtGetFWversion() failed:\nWrong response length", "Multi-turn");
                return false;
            }
            if (RxBuffer[3] == 1) //0 means success
            {
                MessageBox.Show("MtGetFWversion() failed:\nTime-out", "Multi-turn"); 
                return false;
            }
            if (RxBuffer[4] != 4)
            {
                return false;
            }           
            return true;
        }

    }
}
