/*
 * Message record passed through the MainProc queue: a CONT_CODE tag plus three int slots, three
 * string slots and a byte array. Each constructor overload fills the slots it receives in
 * parameter order and resets every other slot to 0, "" or null. Equality and hashing look only at
 * ContCode, so items with the same code but different payloads count as equal in Equals, Contains,
 * Remove, dictionaries and sets.
 */
namespace ASF950IOManager
{
    public class CtrlQueItem
    {
        /// <summary>
        /// UNKNOWN is pinned to 0, and the rest take 1 through 8 by position (RECV_FACEALARM = 1 …
        /// CHECK_WORKING = 8). Inserting or reordering members changes the numbers of those that
        /// follow.
        /// </summary>
        public enum CONT_CODE
        {
            /// <summary>
            /// Zero is also default(CONT_CODE), so a ContCode that was never set reads as UNKNOWN.
            /// </summary>
            UNKNOWN = 0,
            RECV_FACEALARM,
            DIO_WRITE,
            LOG_WRITE,
            DBUPDATE,
            MODBUS_ANS_RECV,
            MODBUS_DISCONN,
            MODBUS_RECVERROR,
            CHECK_WORKING,
        }
        /// <summary>
        /// The only field used by Equals and GetHashCode. Changing it on an item already stored in
        /// a hash-based collection changes that item's hash.
        /// </summary>
        public CONT_CODE ContCode { get; set; }

        public int IntParam1 { get; set; }
        public int IntParam2 { get; set; }
        public int IntParam3 { get; set; }

        /// <summary>
        /// Every overload that takes a code sets unsupplied strings to "". Only the parameterless
        /// constructor leaves them null.
        /// </summary>
        public string StrParam1 { get; set; }
        public string StrParam2 { get; set; }
        public string StrParam3 { get; set; }

        /// <summary>
        /// No constructor sets the array, so it is null unless a caller assigns it through the
        /// setter.
        /// </summary>
        public byte[] BArrParam { get; set; }

        /// <summary>
        /// Only ContCode is set here. Strings and the array stay null and ints stay 0, unlike the
        /// other overloads, which give "" for strings.
        /// </summary>
        public CtrlQueItem()
        {
            this.ContCode = CONT_CODE.UNKNOWN;
        }

        /// <summary>
        /// Baseline form: every slot gets its empty value, 0, "" or null.
        /// </summary>
        public CtrlQueItem(CONT_CODE contCode)
        {
            this.ContCode = contCode;
            this.IntParam1 = 0;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = "";
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        /// <summary>
        /// Int-only overloads fill IntParam1 upward and zero the int slots they are not given.
        /// </summary>
        public CtrlQueItem(CONT_CODE contCode, int intParam1)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = "";
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = 0;
            this.StrParam1 = "";
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, int intParam3)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = intParam3;
            this.StrParam1 = "";
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }
        /// <summary>
        /// String-only overloads fill StrParam1 upward and leave all three ints at 0.
        /// </summary>
        public CtrlQueItem(CONT_CODE contCode, string strParam1)
        {
            this.ContCode = contCode;
            this.IntParam1 = 0;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, string strParam1, string strParam2)
        {
            this.ContCode = contCode;
            this.IntParam1 = 0;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, string strParam1, string strParam2, string strParam3)
        {
            this.ContCode = contCode;
            this.IntParam1 = 0;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = strParam3;
            this.BArrParam = null;
        }

        /// <summary>
        /// Mixed overloads take ints first, then strings. For example, (DIO_WRITE, 2, "x") gives
        /// IntParam1 = 2, IntParam2 = IntParam3 = 0, StrParam1 = "x", and StrParam2 = StrParam3 =
        /// "".
        /// </summary>
        public CtrlQueItem(CONT_CODE contCode, int intParam1, string strParam1)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, string strParam1, string strParam2)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, string strParam1, string strParam2, string strParam3)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = 0;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = strParam3;
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, string strParam1)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, string strParam1, string strParam2)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        /// <summary>
        /// This overload has no third int, so IntParam3 stays 0 even though all three strings are
        /// supplied.
        /// </summary>
        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, string strParam1, string strParam2, string strParam3)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = 0;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = strParam3;
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, int intParam3, string strParam1)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = intParam3;
            this.StrParam1 = strParam1;
            this.StrParam2 = "";
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, int intParam3, string strParam1, string strParam2)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = intParam3;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = "";
            this.BArrParam = null;
        }

        /// <summary>
        /// The only overload that fills all six scalar slots.
        /// </summary>
        public CtrlQueItem(CONT_CODE contCode, int intParam1, int intParam2, int intParam3, string strParam1, string strParam2, string strParam3)
        {
            this.ContCode = contCode;
            this.IntParam1 = intParam1;
            this.IntParam2 = intParam2;
            this.IntParam3 = intParam3;
            this.StrParam1 = strParam1;
            this.StrParam2 = strParam2;
            this.StrParam3 = strParam3;
            this.BArrParam = null;
        }

        /// <summary>
        /// Requires the exact same runtime type, so a subclass instance never equals a CtrlQueItem.
        /// For example, two LOG_WRITE items with different messages are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            CtrlQueItem target = (CtrlQueItem)obj;
            return this.ContCode == target.ContCode;
        }

        /// <summary>
        /// Hashes only the code, which matches Equals, so equal items always share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ContCode.GetHashCode();
        }

    }
}
