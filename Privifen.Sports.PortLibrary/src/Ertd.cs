using System;
using System.Text;

namespace Privifen.Sports.PortLibrary
{
   /// <summary>
   /// Builds Enhanced RTD packets, the ASCII position-text packets a scoreboard controller reads.
   /// </summary>
   public static class Ertd
   {
      private const char SYN = (char)0x16;
      private const char SOH = (char)0x01;
      private const char STX = (char)0x02;
      private const char EOT = (char)0x04;
      private const char ETB = (char)0x17;

      /// <summary>
      /// SYN, header "20000000", SOH, control "004010" and the offset as four digits, STX, the
      /// fields' texts in order, EOT, checksum, ETB. The checksum is the sum of every byte after
      /// SYN up to and including EOT, modulo 256, as two uppercase hex digits.
      /// </summary>
      /// <param name="offset">Position of the first field's text on the controller</param>
      /// <param name="fields">Fields sent one after another, in the order given</param>
      public static byte[] FormatSendDataPacket(int offset, params Field[] fields)
      {
         StringBuilder body = new StringBuilder();
         body.Append("20000000").Append(SOH).Append("004010").Append(offset.ToString("D4")).Append(STX);
         foreach (Field field in fields)
         {
            body.Append(field.Text);
         }
         body.Append(EOT);

         int sum = 0;
         foreach (byte b in Encoding.ASCII.GetBytes(body.ToString()))
         {
            sum += b;
         }
         return Encoding.ASCII.GetBytes(SYN + body.ToString() + (sum % 256).ToString("X2") + ETB);
      }
   }
}
