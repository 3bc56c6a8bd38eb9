using System;

namespace Privifen.Sports.PortLibrary
{
   /// <summary>
   /// How a field's text is placed within the field's length.
   /// </summary>
   public enum RtdJustify
   {
      /// <summary>Text first, then spaces to fill the field.</summary>
      Left
   }

   /// <summary>
   /// One text field of an Enhanced RTD packet. Its text is always exactly its length: shorter
   /// text is filled with spaces, longer text is cut to the length.
   /// </summary>
   public class Field
   {
      private string text;

      /// <summary>The field's text, exactly as long as the field.</summary>
      internal string Text { get { return this.text; } }

      public Field(int length, RtdJustify justify, string text)
      {
         // Left is the only justification there is: the text goes first.
         this.text = (text.Length > length) ? text.Substring(0, length) : text.PadRight(length);
      }
   }
}
