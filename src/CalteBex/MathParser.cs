/*
 * Parses an infix arithmetic expression into a flat table of operation records and evaluates that
 * table against values supplied by the caller. InterParser first rewrites max and min calls into
 * the binary markers '#' and '$'. It then scans the text into records whose level encodes operator
 * precedence plus ten per bracket depth. OrderVector sorts the levels in descending order to fix
 * the evaluation sequence, and each record is linked to the neighbour that consumes its result.
 * Eval walks that sequence, pushing each result into its parent's argument slot until the root is
 * reached, while Evaluate reuses the last parsed table with new variable values.
 */
using System;
using System.Collections;

namespace CalteBex
{
    internal class MathParser
    {
        /// <summary>
        /// Substituted for the token pi in place of a variable lookup; the match ignores case
        /// because operand text is lowercased first.
        /// </summary>
        public const double pi_ = 3.14159265358979;

        /// <summary>
        /// Names accepted before an opening bracket. InList compares against them exactly, and
        /// names are not lowercased before that check, so Sin( is rejected as unknown.
        /// </summary>
        private ArrayList m_ListFuncs = new ArrayList();
        /// <summary>
        /// Distinct variable names in order of first appearance. A name's 1-based position is the
        /// id stored in its argument slot, and that id minus one indexes the value arrays; cleared
        /// at the start of every parse.
        /// </summary>
        private ArrayList m_ListVariables = new ArrayList();
        private string m_strExprErr;
        /// <summary>
        /// Scratch slot index shared by CatchVar and the final-operand step of InterParser.
        /// </summary>
        private int m_nArg;
        /// <summary>
        /// Number of live records after the last parse; every loop over the table stops here rather
        /// than at the array length.
        /// </summary>
        private int m_nTBPmax;
        private int m_nCountHits;
        /// <summary>
        /// Records from the last parse. m_pTBP[k].m_nIndex holds the record to evaluate at step k,
        /// and m_nArgOf/m_nIndArg name the parent record and its 1-based slot that receive a
        /// record's result.
        /// </summary>
        private CMathTBPrecord[] m_pTBP;
        private CMathTBPrecord[] m_pTBPSave;

        /// <summary>
        /// Registers the function names recognised before a bracket; no record table exists until a
        /// parse runs.
        /// </summary>
        public MathParser()
        {
            string strOper;

            strOper = "sin";
            m_ListFuncs.Add(strOper);

            strOper = "cos";
            m_ListFuncs.Add(strOper);

            strOper = "tan";
            m_ListFuncs.Add(strOper);

            strOper = "atan";
            m_ListFuncs.Add(strOper);

            strOper = "asin";
            m_ListFuncs.Add(strOper);

            strOper = "acos";
            m_ListFuncs.Add(strOper);

            strOper = "exp";
            m_ListFuncs.Add(strOper);

            strOper = "ln";
            m_ListFuncs.Add(strOper);

            strOper = "log";
            m_ListFuncs.Add(strOper);

            strOper = "sqrt";
            m_ListFuncs.Add(strOper);

            strOper = "rand";
            m_ListFuncs.Add(strOper);

            strOper = "sinh";
            m_ListFuncs.Add(strOper);

            strOper = "cosh";
            m_ListFuncs.Add(strOper);
            
            strOper = "tanh";
            m_ListFuncs.Add(strOper);
            
            strOper = "asinh";
            m_ListFuncs.Add(strOper);
            
            strOper = "acosh";
            m_ListFuncs.Add(strOper);
            
            strOper = "atanh";
            m_ListFuncs.Add(strOper);
            
            strOper = "abs";
            m_ListFuncs.Add(strOper);
            
            strOper = "fact";
            m_ListFuncs.Add(strOper);
            
            // Both names are also rewritten by InterParser into the '#' and '$' markers before the
            // character scan.
            strOper = "min";
            m_ListFuncs.Add(strOper);
            
            strOper = "max";
            m_ListFuncs.Add(strOper);
            
            m_pTBP = null;
            m_pTBPSave = null;
        }

        /// <summary>
        /// Re-evaluates the table from the last parse with new variable values. Each slot still
        /// carrying a variable name gets VariableValue[id - 1], so the array must follow the order
        /// reported by GetVariables. Error text is kept in m_strExprErr rather than returned, and
        /// the result stays 0 when Eval stops early.
        /// </summary>
        public double Evaluate(double[] VariableValue)
        {
            double dblResultVal = 0;
            string strExprErr = "";
            int i, j, k;

            for (i = 0; i < m_nTBPmax; i++)
            {
                for (j = 0; j < 2; j++)
                {
                    // Slots holding a constant, or whose name Eval cleared after writing a
                    // computed value, are skipped.
                    if (m_pTBP[i].m_nArg[j].m_strName != null && m_pTBP[i].m_nArg[j].m_strName != "")
                    {
                        k = m_pTBP[i].m_nArg[j].m_nId;
                        m_pTBP[i].m_nArg[j].m_nValue = VariableValue[k - 1];
                    }
                }
            }

            Eval(ref dblResultVal, ref strExprErr);
            m_strExprErr = strExprErr;

            return dblResultVal;
        }

        /// <summary>
        /// Runs the records in the order fixed by m_nIndex and writes each result into its parent's
        /// slot. A parent was still unlinked when its child was linked in this same order, so the
        /// parent always runs later and finds the slot already filled. For 2+3*4, 3*4 = 12 goes
        /// into the second slot of +, then 2 + 12 = 14 is returned.
        /// </summary>
        private void Eval(ref double EvalValue, ref string EvalErr)
        {
            MathOperator op;
            double dblVal1, dblVal2, dblResVal = 0;
            int nIndex = 0, nOffset = 0;
            int i;
            Random rnd;

            int nArgOf, nIndArg;
            string strErr;

            try
            {
                for (i = 0; i < m_nTBPmax; i++)
                {
                    // i is the step; nIndex is the record evaluated at that step.
                    nIndex = m_pTBP[i].m_nIndex;
                    op = m_pTBP[nIndex].m_nOperator;

                    // One-argument operations read only the first slot and ignore the second.
                    dblVal1 = m_pTBP[nIndex].m_nArg[0].m_nValue;
                    dblVal2 = m_pTBP[nIndex].m_nArg[1].m_nValue;
                    nOffset = m_pTBP[nIndex].m_nOffset;

                    switch (op)
                    {
                        case MathOperator.PLUS:
                            dblResVal = dblVal1 + dblVal2;
                            break;

                        case MathOperator.MINUS:
                            dblResVal = dblVal1 - dblVal2;
                            break;

                        case MathOperator.MULTIPLY:
                            dblResVal = dblVal1 * dblVal2;
                            break;
 
                        // Double division by zero yields infinity or NaN instead of throwing.
                        case MathOperator.DIVIDE:
                            dblResVal = dblVal1 / dblVal2;
                            break;

                        case MathOperator.POW:
                            dblResVal = Math.Pow(dblVal1, dblVal2);
                            break;

                        case MathOperator.SIN:
                            dblResVal = Math.Sin(dblVal1);
                            break;
 
                        case MathOperator.COS:
                            dblResVal = Math.Cos(dblVal1);
                            break;
 
                        case MathOperator.TAN:
                            dblResVal = Math.Tan(dblVal1);
                            break;
 
                        case MathOperator.ASIN:
                            dblResVal = Math.Asin(dblVal1);
                            break;
 
                        case MathOperator.ACOS:
                            dblResVal = Math.Acos(dblVal1);
                            break;
 
                        case MathOperator.ATAN:
                            dblResVal = Math.Atan(dblVal1);
                            break;
 
                        case MathOperator.EXP:
                            dblResVal = Math.Exp(dblVal1);
                            break;

                        case MathOperator.LN:
                            dblResVal = Math.Log(dblVal1);
                            break;

                        case MathOperator.LOG:
                            dblResVal = Math.Log10(dblVal1);
                            break;

                        case MathOperator.SQRT:
                            dblResVal = Math.Sqrt(dblVal1);
                            break;

                        // Ignores its argument and yields a non-negative integer from Random.Next
                        // as a double, using a new generator on every evaluation.
                        case MathOperator.RAND:
                            rnd = new Random();
                            dblResVal = rnd.Next();
                            break;

                        case MathOperator.SINH:
                            dblResVal = Math.Sinh(dblVal1);
                            break;

                        case MathOperator.COSH:
                            dblResVal = Math.Cosh(dblVal1);
                            break;

                        case MathOperator.TANH:
                            dblResVal = Math.Tanh(dblVal1);
                            break;

                        // Built from logarithm identities. Outside the real domain (below 1 here,
                        // |x| >= 1 for atanh), Math.Sqrt and Math.Log return NaN or infinity
                        // rather than throwing, so the catch below does not report it.
                        case MathOperator.ACOSH:
                            dblResVal = Math.Log(dblVal1 + Math.Sqrt(dblVal1 * dblVal1 - 1));
                            break;

                        case MathOperator.ASINH:
                            dblResVal = Math.Log(dblVal1 + Math.Sqrt(dblVal1 * dblVal1 + 1));
                            break;

                        case MathOperator.ATANH:
                            dblResVal = Math.Log((1 + dblVal1) / (1 - dblVal1)) / 2d;
                            break;

                        case MathOperator.ABS:
                            dblResVal = Math.Abs(dblVal1);
                            break;

                        case MathOperator.AMAX:
                            dblResVal = (dblVal1 > dblVal2) ? dblVal1 : dblVal2;
                            break;

                        case MathOperator.AMIN:
                            dblResVal = (dblVal1 < dblVal2) ? dblVal1 : dblVal2;
                            break;

                        // The argument is truncated toward zero first, so fact(3.7) gives 3! = 6.
                        case MathOperator.FACT:
                            dblResVal = Fact((int) dblVal1);
                            break;
                        
                        // Reached for records mapped to no known operator; evaluation stops with
                        // an error and the result keeps its incoming value.
                        default:
                            EvalErr = "Function <" + m_pTBP[nIndex].m_strFunz + "> missing?";
                            return;
                                
                    }

                    // Stored on the record so the final value can be read back after the loop.
                    m_pTBP[nIndex].m_nValue = dblResVal;

                    nArgOf = m_pTBP[nIndex].m_nArgOf;
                    // m_nIndArg is 1-based (1 = first slot, 2 = second), hence the decrement.
                    nIndArg = m_pTBP[nIndex].m_nIndArg - 1;

                    // A record without a parent is the root; once it has run, the expression is
                    // complete.
                    if (nArgOf < 0 || nIndArg < 0) 
                    {
                        break;
                    }

                    m_pTBP[nArgOf].m_nArg[nIndArg].m_nValue = dblResVal;
                    // Clearing the name marks the slot as computed, so later variable refills in
                    // Evaluate and ParseMathExpress skip it.
                    m_pTBP[nArgOf].m_nArg[nIndArg].m_strName = "";
                }

                // nIndex still names the record run last, which is the root when the loop ended
                // normally.
                EvalValue = m_pTBP[nIndex].m_nValue;
            }
            catch (Exception ex)
            {
                // Any exception becomes a message carrying the character offset of the record
                // being evaluated; the result stays unchanged.
                strErr = ex.Message;
                EvalErr = "operation error: " + nOffset.ToString() + " Error=" + strErr;
            }
        }

        /// <summary>
        /// Plain loop product. Any n of 0 or less gives 1, and from 171 on the result exceeds the
        /// double range and becomes positive infinity.
        /// </summary>
        public double Fact(int n)
        {
            int i;
            double f = 1;

            for (i = 1; i <= n; i++)
            {
                f *= i;
            }

            return f;
        }

        /// <summary>
        /// With ParserOn set, rebuilds the table from strExpress; otherwise the previous table is
        /// reused and only the variable values change. A parse error is returned at once, leaving
        /// resultVal untouched. Otherwise resultVal receives the value, and the return is the
        /// evaluation error text, empty on success.
        /// </summary>
        public string ParseMathExpress(string strExpress, long nVariables, double[] VariableValue, ref double resultVal, bool ParserOn)
        {
            string strRetMsg = "";
            string strExprErr = "";

            if (ParserOn)
            {
                // parse the expression and decomponent in the portion feasible for evaluation
                InterParser(strExpress, (int) nVariables, VariableValue, ref strExprErr);
            }

            if (strExprErr != null && strExprErr != "")
            {
                strRetMsg = strExprErr;
                return strRetMsg;
            }

            int i, j, k;

            // Same variable fill as Evaluate: VariableValue[id - 1] goes into each slot that still
            // has a name.
            for (i = 0; i < m_nTBPmax; i++)
            {
                for (j = 0; j < 2; j++)
                {
                    if (m_pTBP[i].m_nArg[j].m_strName != null && m_pTBP[i].m_nArg[j].m_strName != "")
                    {
                        k = m_pTBP[i].m_nArg[j].m_nId;
                        m_pTBP[i].m_nArg[j].m_nValue = VariableValue[k - 1];
                    }
                }
            }

            double dblResultVal = 0;
            Eval(ref dblResultVal, ref strExprErr);

            resultVal = dblResultVal;
            strRetMsg = strExprErr;

            return strRetMsg;
        }

        /// <summary>
        /// Builds m_pTBP in four steps: rewrite max and min, scan characters into records, sort the
        /// records by level, then link each record to its consumer and map its text to a
        /// MathOperator. A scan error returns with strExprErr set before the sort and link steps.
        /// </summary>
        void InterParser(string strExprToParse, int nVars, double[] pVariables, ref string strExprErr)
        {
            int[] a;
            int[] pIndex;

            int i = 0, p0 = 0, n = 0, k, l, k0;
            bool bLowArg;
            string strArg1, strArg2;
            string strWork, SubExpr = "", SubExpr1 = "";
            string strWork1 = "";
            
            //manage functions max and min
            strWork = strExprToParse;

            // Each max(a,b) is overwritten in place by a#b starting where max began, and the rest
            // up to the closing ')' becomes spaces, so length and later offsets are unchanged. For
            // example, max(2,3) becomes 2#3 plus five spaces. The first ')' after the name ends
            // the call.
            i = strWork.IndexOf("max", i);

            while (i != -1)
            {
                p0 = strWork.IndexOf(")", i);
                n = strWork.IndexOf("(", i);
                k0 = strWork.IndexOf(",", n);
                strArg1 = strWork.Substring(n + 1, k0 - n - 1);
                strArg1 = strArg1.Trim();
                strArg2 = strWork.Substring(k0 + 1, p0 - k0 - 1);

                k = i;
                char[] L = new char[strWork.Length];
                L = strWork.ToCharArray();
                foreach (char c in strArg1)
                    L[k++] = c;
                L[k++] = '#';
                foreach (char c in strArg2)
                    L[k++] = c;
                strWork = new string(L);

                for (; k <= p0; k++)
                {
                    L = strWork.ToCharArray();
                    L[k] = ' ';
                    strWork = new string(L);
                }

                // Searching again from the old ')' position skips the text just rewritten.
                i = strWork.IndexOf("max", p0);
            }

            i = 0;
			// min calls get the same in-place rewrite with '$' as the marker.
			i = strWork.IndexOf("min", i);

            while (i != -1)
            {
                p0 = strWork.IndexOf(")", i);
                n = strWork.IndexOf("(", i);
                k0 = strWork.IndexOf(",", n);
                strArg1 = strWork.Substring(n + 1, k0 - n - 1);
                strArg1 = strArg1.Trim();
                strArg2 = strWork.Substring(k0 + 1, p0 - k0 - 1);

                k = i;
                char[] L = new char[strWork.Length];
                L = strWork.ToCharArray();
                foreach (char c in strArg1)
                    L[k++] = c;
                L[k++] = '$';
                foreach (char c in strArg2)
                    L[k++] = c;
                strWork = new string(L);

                for (; k <= p0; k++)
                {
                    L = strWork.ToCharArray();
                    L[k] = ' ';
                    strWork = new string(L);
                }

                i = strWork.IndexOf("min", p0);
            }

            // each expression is parsed into new records, with its own variables
            m_ListVariables.Clear();
            // A fixed table of 200 fresh records is allocated per parse; each operator or function
            // in the text takes one.
            m_pTBP = new CMathTBPrecord[200];

            for (i = 0; i < 200; i++)
            {
                m_pTBP[i] = new CMathTBPrecord();
            }

            strExprErr = "";

            // nTBP is the newest record (-1 before any). Each bracket depth adds 10 to the level
            // of everything inside it, so any operator in brackets outranks every operator outside
            // them.
            int nTBP = -1, nParentesi = 0;
            bLowArg = false;
            int len = strWork.Length;
            k = 0;
            char ch;
            bool bInList;

            for (; k < len; k++)
            {
                ch = strWork.ToCharArray()[k];
                switch (ch)
                {
                    // A pending name before an opening bracket is a function call, recorded with
                    // one argument at level depth*10. For sin(x), the function sits at 10 and
                    // anything inside its brackets sits at 11 or more.
                    case '(':
                    case '[':
                    case '{':
                        nParentesi++;

                        if (SubExpr != "" && SubExpr != null)
                        {
                            if (SubExpr == "pow")
                            {
                                SubExpr = "^";
                            }

                            nTBP++;
                            m_pTBP[nTBP].m_nOffset = k;
                            m_pTBP[nTBP].m_strFunz = SubExpr;
                            m_pTBP[nTBP].m_nLevel = nParentesi * 10;
                            bInList = InList(ref SubExpr);
                            
                            if (bInList)
                            {
                                m_pTBP[nTBP].m_nMaxArg = 1;
                            }
                            else
                            {
                                strExprErr = "Function <" + SubExpr + "> unknown:" + k.ToString();
                                return;
                            }

                            SubExpr = "";
                        }
                    
                        break;
                        
                    case ')':
                    case ']':
                    case '}':
                        nParentesi--;
                        break;
                   
                    // Level 1 within the current depth. With no pending operand the left side
                    // becomes 0, so a leading -5 is read as 0 - 5.
                    case '+':
                    case '-':
                        nTBP++;
                        m_pTBP[nTBP].m_strFunz = ch.ToString();
                        m_pTBP[nTBP].m_nLevel = 1 + nParentesi * 10;
                        m_pTBP[nTBP].m_nMaxArg = 2;

                        if (SubExpr.Length == 0)
                        {
                            SubExpr = "0";
                        }

                        bLowArg = true;
                        break;
                    // The max and min markers share the level of + and -. So max(1,2)*3, rewritten
                    // as 1#2*3, computes 2*3 first and then max(1, 6) = 6.
                    case '#':
                    case '$':
                        nTBP++;
                        m_pTBP[nTBP].m_strFunz = ch.ToString();
                        m_pTBP[nTBP].m_nLevel = 1 + nParentesi * 10;
                        m_pTBP[nTBP].m_nMaxArg = 2;

                        if (SubExpr.Length == 0)
                        {
                            SubExpr = "0";
                        }

                        bLowArg = true;
                        break;
				       
                    // Level 2: binds tighter than + and - at the same depth.
                    case '*':
                    case '/':
                        nTBP++;
                        m_pTBP[nTBP].m_nOffset = k;
                        m_pTBP[nTBP].m_strFunz = ch.ToString();
                        m_pTBP[nTBP].m_nLevel = 2 + nParentesi * 10;
                        m_pTBP[nTBP].m_nMaxArg = 2;
                        bLowArg = true;
                        break;
                    
                    // Level 3: binds tighter than * and /. Equal levels run left to right, so
                    // 2^3^2 gives (2^3)^2 = 64.
                    case '^':
                        nTBP++;
                        m_pTBP[nTBP].m_nOffset = k;
                        m_pTBP[nTBP].m_strFunz = "^";
                        m_pTBP[nTBP].m_nLevel = 3 + nParentesi * 10;
                        m_pTBP[nTBP].m_nMaxArg = 2;
                        bLowArg = true;
                        break;

                    // Level 9, one argument; the pending operand text is saved in strWork1 so it
                    // is restored as SubExpr after the reset below.
                    case '!':
                        nTBP++;
                        m_pTBP[nTBP].m_nOffset = k;
                        m_pTBP[nTBP].m_strFunz = "!";
                        m_pTBP[nTBP].m_nLevel = 9 + nParentesi * 10;
                        m_pTBP[nTBP].m_nMaxArg = 1;
                        bLowArg = true;
                        strWork1 = SubExpr;
                        break;

                    case ' ':
                        break;

                    // Every other character, digits, letters and the decimal point alike, extends
                    // the pending operand or function name.
                    default:
                        SubExpr = SubExpr + ch;
                        break;
                }

                if (bLowArg && SubExpr.Length != 0)
                {
                    if (SubExpr.Length == 0)
                    {
                        strExprErr = "Syntax error: " + k.ToString();
                        return;
                    }

                    SubExpr = SubExpr.ToLower();

                    if (SubExpr == "pi")
                    {
                        m_pTBP[nTBP].m_nArg[0].m_nValue = pi_;
                    }
                    else
                    {
                        if (!Utilities.IsNumeric(SubExpr) && m_ListVariables.Count < 30)
                        {
                            CatchVar(SubExpr, false, nTBP);
                        }
                        else
                        {
                            m_pTBP[nTBP].m_nArg[0].m_nValue = Convert.ToDouble(SubExpr);
                        }
                    }

                    SubExpr = "";
                    bLowArg = false;

                    if (m_pTBP[nTBP].m_strFunz == "!")
                    {
                        SubExpr = strWork1;
                    }

                }
            }

            // All three bracket styles share one depth counter, so only the total count has to
            // balance.
            if (nParentesi != 0)
            {
                strExprErr = "parenthesis error";
                return;
            }

            // An expression with no operator, such as a lone number or name, becomes a single +
            // record; the operand placed in its last slot below is then evaluated through that
            // addition.
            if (nTBP < 0)
            {
                nTBP = 0;
                m_pTBP[nTBP].m_nOffset = 1;
                m_pTBP[nTBP].m_strFunz = "+";
                m_pTBP[nTBP].m_nLevel = 1;
                m_pTBP[nTBP].m_nMaxArg = 2;
            }

            // A record's right operand was stored by the scan as the next record's first argument,
            // so it is copied into this record's last slot (slot 0 for one-argument functions).
            // For 2+3*4, the + record gets 3 here, replaced by 12 when * runs.
            k = 0;
            for (; k < nTBP; k++)
            {
                l = m_pTBP[k].m_nMaxArg - 1;
                m_pTBP[k].m_nArg[l].m_strName = m_pTBP[k + 1].m_nArg[0].m_strName;
                m_pTBP[k].m_nArg[l].m_nId = m_pTBP[k + 1].m_nArg[0].m_nId;
                m_pTBP[k].m_nArg[l].m_nValue = m_pTBP[k + 1].m_nArg[0].m_nValue;
            }

            // Text left after the last operator is the final operand and goes into the last
            // record's last slot.
            if (SubExpr != null && SubExpr != "")
            {
                SubExpr = SubExpr.ToLower();

                if (SubExpr == "pi")
                {
                    m_pTBP[nTBP].m_nArg[1].m_nValue = pi_;
                }
                else
                {
                    if (!Utilities.IsNumeric(SubExpr) && m_ListVariables.Count <= 30)
                    {
                        CatchVar(SubExpr, true, nTBP);
                    }
                    else
                    {
                        m_nArg = m_pTBP[nTBP].m_nMaxArg - 1;
                        m_pTBP[nTBP].m_nArg[m_nArg].m_nValue = Convert.ToDouble(SubExpr);
                    }
                }
            }

            // a is a copy of the levels because OrderVector reorders it in place.
            m_nTBPmax = nTBP + 1;
            pIndex = new int[m_nTBPmax];
            a = new int[m_nTBPmax];
            k = 0;
     
            for (; k < m_nTBPmax; k++)
            {
                a[k] = m_pTBP[k].m_nLevel;
            }

            // After sorting, pIndex[0] is the record with the highest level, and the rest follow
            // in descending order.
            OrderVector(m_nTBPmax, a, pIndex);

            k = 0;
            for (; k < m_nTBPmax; k++)
            {
                // Stores the evaluation order: m_nIndex on record k names the record to run at
                // step k, not record k itself.
                m_pTBP[k].m_nIndex = pIndex[k];
            }

            int nSinXp, nDxXp;

            // Linking runs in evaluation order. For each record it finds the nearest record on
            // each side whose m_nArgOf is still -1, meaning not yet attached, and sends the result
            // to one of them. Attached records are skipped because their values already flow into
            // a neighbour.
            k = 0;
            for (; k < m_nTBPmax; k++)
            {
                nTBP = pIndex[k];
                nSinXp = nTBP - 1;

                for (; nSinXp > -1; nSinXp--)
                {
                    if (m_pTBP[nSinXp].m_nArgOf == -1)
                    {
                        break;
                    }
                }

                nDxXp = nTBP + 1;

                for (; nDxXp < m_nTBPmax; nDxXp++)
                {
                    if (m_pTBP[nDxXp].m_nArgOf == -1)
                    {
                        break;
                    }
                }

                // Only a right neighbour: the result becomes its first operand.
                if (nSinXp < 0 && nDxXp < m_nTBPmax)
                {
                    m_pTBP[nTBP].m_nArgOf = nDxXp;
                    m_pTBP[nTBP].m_nIndArg = 1;
                }
                else if (nSinXp >= 0 && nDxXp >= m_nTBPmax)
                {
                    // Only a left neighbour: the result becomes its last operand.
                    m_pTBP[nTBP].m_nArgOf = nSinXp;
                    m_pTBP[nTBP].m_nIndArg = m_pTBP[nSinXp].m_nMaxArg;
                }
                else if (nSinXp >= 0 && nDxXp < m_nTBPmax)
                {
                    // Both exist, so the higher level wins and a tie goes left, keeping equal
                    // operators left-associative. In 1+2*3+4, * ties and feeds the first +. That +
                    // then feeds the second +, which is the root, giving 11.
                    if (m_pTBP[nSinXp].m_nLevel >= m_pTBP[nDxXp].m_nLevel)
                    {
                        m_pTBP[nTBP].m_nArgOf = nSinXp;
                        m_pTBP[nTBP].m_nIndArg = m_pTBP[nSinXp].m_nMaxArg;
                    }
                    else
                    {
                        m_pTBP[nTBP].m_nArgOf = nDxXp;
                        m_pTBP[nTBP].m_nIndArg = 1;
                    }
                }
                else
                {
                    // Reached only for the last record in the order, which is the root.
                    break;
                }
            }

            // Translates each record's text into a MathOperator; unmatched text becomes
            // FUNCTIONUNKNOWN, which makes Eval report an error.
            for(int ip = 0; ip < m_nTBPmax; ip++)
            {
                nTBP = m_pTBP[ip].m_nIndex;
                strWork = m_pTBP[nTBP].m_strFunz;

                if (strWork == "+")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.PLUS;
                }
                else if (strWork == "-")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.MINUS;
                }
                else if (strWork == "*")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.MULTIPLY;
                }
                else if (strWork == "/")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.DIVIDE;
                }
                else if (strWork == "^")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.POW;
                }
                else if (strWork == "sin")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.SIN;
                }
                else if (strWork == "cos")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.COS;
                }
                else if (strWork == "tan")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.TAN;
                }
                else if (strWork == "asin")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ASIN;
                }
                else if (strWork == "acos")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ACOS;
                }
                else if (strWork == "atan")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ATAN;
                }
                else if (strWork == "exp")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.EXP;
                }
                else if (strWork == "ln")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.LN;
                }
                else if (strWork == "log")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.LOG;
                }
                else if (strWork == "sqrt")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.SQRT;
                }
                else if (strWork == "rand")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.RAND;
                }
                else if (strWork == "sinh")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.SINH;
                }
                else if (strWork == "cosh")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.COSH;
                }
                else if (strWork == "tanh")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.TANH;
                }
                else if (strWork == "acosh")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ACOSH;
                }
                else if (strWork == "asinh")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ASINH;
                }
                else if (strWork == "atanh")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ATANH;
                }
                else if (strWork == "abs")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.ABS;
                }
                else if (strWork == "fact")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.FACT;
                }
                else if (strWork == "#")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.AMAX;
                }
                else if (strWork == "$")
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.AMIN;
                }
                else
                {
                    m_pTBP[nTBP].m_nOperator = MathOperator.FUNCTIONUNKNOWN;
                }
            }

        }

        /// <summary>
        /// Exact, case-sensitive linear search of the registered names; the ref parameter is only
        /// read.
        /// </summary>
        private bool InList(ref string strSubExpr)
        {
            string strOper;
            bool bFound = false;

            IEnumerator ie = m_ListFuncs.GetEnumerator();
            while (ie.MoveNext())
            {
                strOper = ie.Current.ToString();

                if (strOper == strSubExpr)
                {
                    bFound = true;
                    break;
                }
            }

            return bFound;
        }

        /// <summary>
        /// Registers SubExpr if it is new, then writes its name and 1-based id into slot 0 of
        /// record k, or into the last slot for the final operand. Repeated names share one id, so
        /// in x*x+y both x slots get id 1 and y gets 2.
        /// </summary>
        private void CatchVar(string SubExpr, bool bLastArg, int k)
        {
            string strVar;
            bool bFound = false;

            IEnumerator ie = m_ListVariables.GetEnumerator();

            while (ie.MoveNext())
            {
                strVar = (string)ie.Current;

                if (strVar == SubExpr)
                {
                    bFound = true;
                    break;
                }
            }

            if (!bFound)
            {
                m_ListVariables.Add(SubExpr);
            }

            if (bLastArg)
            {
                m_nArg = m_pTBP[k].m_nMaxArg - 1;
            }
            else
            {
                m_nArg = 0;
            }

            m_pTBP[k].m_nArg[m_nArg].m_strName = SubExpr;
            m_pTBP[k].m_nArg[m_nArg].m_nId = m_ListVariables.IndexOf(SubExpr) + 1;
        }

        /// <summary>
        /// Odd-even transposition sort into descending order, swapping a and pIndex together when
        /// the left value is smaller. Strict comparison keeps equal levels in source order. The
        /// loop ends after an odd-start pass with no swap, because the even-start pass before it
        /// already ordered its pairs. Levels [1,2,1] give pIndex [1,0,2].
        /// </summary>
        private void OrderVector(int np, int[] a, int[] pIndex)
        {
            bool bScambio;
            int i, iSotto, Ltemp, Itemp;

            for (i = 0; i < np; i++)
            {
                pIndex[i] = i;
            }

            int nInit = 0;
            do
            {
                bScambio = false;

                for (i = nInit; i < np; i = i + 2)
                {
                    iSotto = i + 1;

                    if (iSotto > (np - 1))
                    {
                        break;
                    }

                    if (a[i] < a[iSotto])
                    {
                        Ltemp = a[iSotto];
                        Itemp = pIndex[iSotto];
                        a[iSotto] = a[i];
                        pIndex[iSotto] = pIndex[i];
                        a[i] = Ltemp;
                        pIndex[i] = Itemp;
                        bScambio = true;
                    }
                }

                if (nInit == 0)
                {
                    nInit = 1;
                }
                else
                {
                    nInit = 0;
                }
            }
            while (bScambio || nInit != 0);
            
        }
        /// <summary>
        /// Concatenates the variable names in id order with no separator, so x and y come back as
        /// xy.
        /// </summary>
        internal string GetVariables()
        {
            string strRetVal = "";
            string strVar;

            IEnumerator ie = m_ListVariables.GetEnumerator();
            while (ie.MoveNext())
            {
                strVar = (string)ie.Current;
                strRetVal += strVar;
            }

            return strRetVal;
        }
    }
}
