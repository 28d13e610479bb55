/*
 * Holds a cell font's name, size, colour and attribute bits, which are read back through getters.
 * The colour is kept as a java.awt.Color made from a packed int, and only two attribute bits, bold
 * and italic, are decoded.
 */
using System;
using System.Runtime.CompilerServices;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{
    public class KDFont 
  {
      private const System.Int32 bIsBold = 1;
      private const System.Int32 bIsItalic = 2;
      private const System.Int32 bStrikeThrough = 4;
      private const System.Int32 bUnderline = 8;
      private System.String fontName;
      private System.Int32 fontStyle;
      private java.awt.Color fontColor;
      private System.Int32 fontAttributes;
      /// <summary>
      /// The ATTR_ values agree with the b-prefixed flags above for 1 and 2 but not for 4 and 8,
      /// where underline and strikethrough swap places.
      /// </summary>
      private const System.Int32 ATTR_BOLD = 1;
      private const System.Int32 ATTR_ITALIC = 2;
      private const System.Int32 ATTR_UNDERLINE = 4;
      private const System.Int32 ATTR_STRIKETHROUGH = 8;
      private const System.Int32 ATTR_SUPERSCRIPT = 16;
      private const System.Int32 ATTR_SUBSCRIPT = 32;
      private const System.Int32 ATTR_SHADOW = 64;
      private const System.Int32 ATTR_OUTLINE = 128;
      private const System.Int32 ATTR_SMALLCAPS = 256;
      private const System.Int32 ATTR_ALLCAPS = 512;
      [JavaFlags(26)]
      private static System.String defaultFontName;
      [JavaFlags(4)]
      protected internal KDFont(System.String fontName , System.Int32 fontSize , System.Int32 fontColor , System.Int32 fontAttributes)
      {
          this.fontName = fontName;
          // The size is kept in fontStyle, which is what getSize returns.
          this.fontStyle = fontSize;
          java.awt.Color expr_2C;
          // java.awt.Color(int) takes red, green and blue from bits 16-23, 8-15 and 0-7 with alpha
          // set to 255, so 0xFF0000 gives opaque red.
          expr_2C = new java.awt.Color(fontColor);
          this.fontColor = expr_2C;
          this.fontAttributes = fontAttributes;
      }
      virtual public java.awt.Color getColor()
      {
          return fontColor;
      }
      virtual public System.String getName()
      {
          // A null name reads as "Arial", while the stored field stays null.
          if (fontName == null)
              return "Arial";
          else
              return fontName;
      }
      virtual public System.Int32 getSize()
      {
          return fontStyle;
      }
      virtual public System.Boolean isBold()
      {
          // Attributes 3 set both bold and italic, so this and isItalic both return true; 2 gives
          // false here.
          return (fontAttributes & 1) == 1;
      }
      virtual public System.Boolean isItalic()
      {
          return (fontAttributes & 2) == 2;
      }
      [JavaFlags(32768)]
      public override System.String ToString()
      {
          return ObjectImpl.jloToString(this);
      }
      [JavaFlags(32772)]
      [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
      virtual public System.Object MemberwiseClone()
      {
          ObjectImpl.clone(this);
          return base.MemberwiseClone();
      }
        static KDFont()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (typeof (com.ms.vjsharp.lang.ObjectImpl).TypeHandle);
            defaultFontName = "Arial";
        }
    }
}
