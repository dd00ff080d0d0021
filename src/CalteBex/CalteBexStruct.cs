using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices; //! for Structlayout

namespace CalteBex {
    //!/! Using Explicit Setting the Structure.
    [StructLayout(LayoutKind.Explicit)]
    internal struct DataUnion
    { 
         /// <summary>
         /// All six array fields share offset 0, so only one array reference is held at a time;
         /// assigning any field replaces what the others see.
         /// </summary>
         [FieldOffset(0)]public float[] flt;
         [FieldOffset(0)]public byte[]  byt;
         [FieldOffset(0)]public sbyte[] chr;
         [FieldOffset(0)]public short[] sht;
         [FieldOffset(0)]public int[] itg;
         [FieldOffset(0)]public double[] dbl;
    }

    /// <summary>
    /// Members overlap at offset 0, so the struct is as large as its largest member: CParamD holds
    /// four doubles, 32 bytes, while CParamB holds 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct ParamUnion
    {
         [FieldOffset(0)]public CParamF flt;
         /// <summary>
         /// Writing a narrower member such as this one changes only its leading bytes; the rest of
         /// a wider member keeps its old contents.
         /// </summary>
         [FieldOffset(0)]public CParamB byt;
         [FieldOffset(0)]public CParamC chr;
         [FieldOffset(0)]public CParamS sht;
         [FieldOffset(0)]public CParamI itg;
         [FieldOffset(0)]public CParamD dbl;
    }

    /// CParamF stands for single precision
    internal struct CParamF
    {
        /// The minimum value of this data.
        public float m_nMin;
        /// The maximum value of this data.
        public float m_nMax;
        /// The value of channel.
        public float m_nValue;
        /// The value which depthvalue will be set to when it is first created 
        public float m_nUndefinedValue;
    };

    //!/! CParamB stands for byte precesion
    internal struct CParamB
    {
        public byte m_nMin;
        public byte m_nMax;
        public byte m_nValue;
        public byte m_nUndefinedValue;
    };
    
    internal struct CParamC
    {
       public sbyte m_nMin;
       public sbyte m_nMax;
       public sbyte m_nValue;
       public sbyte m_nUndefinedValue;
    };

    internal struct CParamS
    {
        public short m_nMin;
        public short m_nMax;
        public short m_nValue;
        public short m_nUndefinedValue;
    };

    internal struct CParamI
    {
        public int m_nMin;
        public int m_nMax;
        public int m_nValue;
        public int m_nUndefinedValue;
    };

    internal struct CParamD
    {
        public double m_nMin;
        public double m_nMax;
        public double m_nValue;
        public double m_nUndefinedValue;
    };

    /// Math function definition
    internal enum MathOperator
    {
        /// <summary>
        /// No member has the value 0, so a default-initialized MathOperator matches none of these
        /// names.
        /// </summary>
        FUNCTIONUNKNOWN = -1,
        PLUS = 1,
        MINUS = 2,
        MULTIPLY = 3,
        DIVIDE = 4,
        POW = 5,
        SIN = 6,
        COS = 7,
        TAN = 8,
        ASIN = 9,
        ACOS = 10,
        ATAN = 11,
        EXP = 12,
        LN = 13,
        LOG = 14,
        SQRT = 15,
        RAND = 16,
        SINH = 17,
        COSH = 18,
        TANH = 19,
        ACOSH = 20,
        ASINH = 21,
        ATANH = 22,
        ABS = 23,
        FACT = 24,
        AMIN = 25,
        AMAX = 26
    }

    /// Event call back function of mouse operation
    public delegate void CalteBexWebControlEventHandler(System.Drawing.Graphics g, CalteBex.CScene scene);

    //! Contents from CalteBexDef.h
}
