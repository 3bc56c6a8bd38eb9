/*
 * Holds the colours and fonts the monitor form uses, with two shared built-in schemes: Standard,
 * built from system colours and the default font, and Dark, with grey backgrounds, white text and
 * a bold Arial group font. The fields are public and writable, so a scheme can be adjusted after
 * creation.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;

namespace Privifen.Sports.PortLibrary
{
   /// <summary>
   /// Defines a set of appearance settings. These are used for the monitor form. Settings 
   /// can be varied directly, or one of the built-in settings can be used as a starting point.
   /// </summary>
   public class FormColorScheme
   {
      public String name;
      public Color formBack;
      public Color formText;
      public Color groupBack;
      public Color groupText;
      public Color controlBack;
      public Color controlText;
      public Font groupFont;
      public Font otherFont;

      /// <summary>
      /// Fonts and colours are stored as given; the Font objects are shared references.
      /// </summary>
      public FormColorScheme(String name, Color formBack, Color formText, Color groupBack, Color groupText, Color controlBack, Color controlText, Font groupFont, Font otherFont)
      {
         this.name = name;
         this.formBack = formBack;
         this.formText = formText;
         this.groupBack = groupBack;
         this.groupText = groupText;
         this.controlBack = controlBack;
         this.controlText = controlText;
         this.groupFont = groupFont;
         this.otherFont = otherFont;
      }

      /// <summary>
      /// List of all pre-defined color schemes.
      /// </summary>
      public static FormColorScheme[] Predefined
      {
         get
         {
            // Each call builds a new array, but it holds the same Standard and Dark instances, so
            // changing an element's fields changes those shared schemes.
            return new FormColorScheme[] { Standard, Dark };
         }
      }

      /// <summary>
      /// These must stay declared above Dark: static fields initialise in text order, and Dark
      /// reads them while being built.
      /// </summary>
      private static readonly Color DarkGrey = Color.FromArgb(56, 56, 56);
      private static readonly Color MidGrey = Color.FromArgb(89, 89, 89);

      public static readonly FormColorScheme Standard = new FormColorScheme
      (
         "Standard",
         SystemColors.Control,
         SystemColors.ControlText,
         SystemColors.Control,
         SystemColors.ControlText,
         SystemColors.Window,
         SystemColors.WindowText,
         SystemFonts.DefaultFont,
         SystemFonts.DefaultFont
      );

      public static readonly FormColorScheme Dark = new FormColorScheme
      (
         "Dark",
         DarkGrey,
         Color.White,
         MidGrey,
         Color.White,
         DarkGrey,
         Color.White,
         new Font("Arial", 10, FontStyle.Bold),
         SystemFonts.DefaultFont
      );
   }
}
