/*
 * Base settings shared by every drawn object: a bit-flag mode word, a current color, and visible
 * and dirty flags. The flag helpers test, set and clear bits in the mode word. Subclasses such as
 * CCurveProperty add their own flags in other bit positions of the same word. The fields are saved
 * and restored through ISerializable under fixed names.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace CalteBex
{
    /// <summary>
    /// Summary description for CRenderProperty.
    /// </summary>
    [Serializable()]
    public class CRenderProperty: ISerializable
    {	 
        // For mode
        public const uint modeHighLight = 0x01000000;
        /// <summary>
        /// These flags use bits 0x01000000 and up, so they never overlap the curve flags in the low
        /// 16 bits. Bit 0x08000000 is left unused.
        /// </summary>
        public const uint modeInteractive = 0x02000000;
        public const uint modeAutoScale = 0x04000000;
        public const uint modePolar = 0x10000000;
        public const uint modeLabelOn = 0x20000000;
        public const uint modeValue = 0x40000000;

        protected uint m_nMode = 0;

        protected bool m_bDirty = false;

        protected Color m_nColor = Color.BlueViolet;

        protected bool m_bVisible = false;

        public const int schema = 1;

        public CRenderProperty()
        {
            // Overrides the BlueViolet field initializer, so a newly built object starts black.
            // The serialization constructor skips this and reads the color from the stream.
            m_nColor = Color.Black;
        }


        public bool Dirty
        {
            get 
            {
                return m_bDirty; 
            }
            set 
            {
                m_bDirty =value; 
            }
        }		

        public Color CurColor
        {
            get 
            {
                return m_nColor; 
            }
            set 
            {
                m_nColor = value; 
            }
        }

        public bool Visible
        {
            get 
            {
                return m_bVisible; 
            }
            set 
            {
                m_bVisible = value; 
            }
        }

        public uint Mode
        {
            get
            {
                return m_nMode; 
            }
            set
            {
                m_nMode = value; 
                // Only assigning the whole word through Mode marks the object dirty. AddMode and
                // ClearMode change bits without setting Dirty.
                Dirty = true; 
            }
        }

        public byte Transparency
        {
            get
            {
                // Reads the alpha byte of the current color: 255 is fully opaque and 0 is fully
                // clear.
                return m_nColor.A;
            }
        }

        public bool IsMode(uint mode)
        {
            // Returns true if any bit of the given mask is set. For example, IsMode(0x0001 |
            // 0x0002) is true with only 0x0002 set, and a mask of 0 always gives false.
            if((mode & m_nMode) > 0)
                return true;

            return false;
        }

        public void AddMode(uint mode)
        {
            m_nMode |= mode; 
        }

        public void ClearMode(uint mode)
        { 
            m_nMode &= ~mode; 
        }

        /// <summary>
        /// Reads the same names that GetObjectData writes. A missing name makes the
        /// SerializationInfo getter throw.
        /// </summary>
        protected CRenderProperty(SerializationInfo info, StreamingContext context)
        {
            int j = info.GetInt32("schema");
            m_nMode = info.GetUInt32("Mode");
            m_nColor = (Color)info.GetValue("CurColor", typeof(Color));
            m_bVisible = info.GetBoolean("Visible");
            m_bDirty = info.GetBoolean("Dirty");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Mode", m_nMode);
            info.AddValue("CurColor", m_nColor);
            info.AddValue("Visible", m_bVisible);
            info.AddValue("Dirty", m_bDirty);
        }
    }
}
