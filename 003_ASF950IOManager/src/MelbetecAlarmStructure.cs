/*
 * Decodes a binary camera alarm notification made of a fixed 20-byte basic part followed by
 * variable blocks. Each block starts with a big-endian 2-byte ID and a 2-byte total size that
 * includes those 4 header bytes. MelbetecAlarm.Parse drives decoding: it hands the basic part to
 * MelbetecAlarmBasic, ID 1 payloads to MelbetecAlarmExtended and ID 2 payloads to a new
 * MelbetecAlarmSenderInfo, and skips other IDs. Parse returns false while the buffer is incomplete
 * or malformed, so a caller can keep appending received bytes and retry. MelbetecAlmUtil supplies
 * the big-endian integer and BCD date conversions every part uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;

namespace ASF950IOManager
{
    // カメラのアラーム通知
 
    // ファイルは４ブロック構成
    // A:基本メッセージ部(20バイト) : 
    //　　アラーム種別等を含む（ファイル末尾まで）
    //
    // B:拡張メッセージ部(４バイト以上) : ＝＝＝＝＝フェイスアラームはこれのみで判定 
    //　　アラームの種類（カテゴリ）とメッセージを含む(N回)
    //
    // C:送信者情報部 (30)
    //　　送信元のカメラ情報を含む（ファイル末尾まで）
    //
    // D:IPアドレスＩＮＦＯ部 ==>未サポート
    //　　イベント発生時のIPv6情報を含む（ファイル末尾まで）
    //
    //
    // MelbetecAlarm: カメラアラームクラス
    public class MelbetecAlarm
    {
        /// <summary>
        /// Size of the fixed basic part at the start of every notification.
        /// </summary>
        public const int LEN_BASIC_MES = 20;
        /// <summary>
        /// Size of each block header: a 2-byte ID plus a 2-byte block size.
        /// </summary>
        public const int LEN_EXT_MES_HEAD = 4;
        public const int ID_INFO_EXTENDED_MES = 0x01;
        public const int ID_INFO_SENDER_INFO = 0x02;
        public const int ID_INFO_IPV6_INFO = 0x03;

        public MelbetecAlarmBasic basic { get; set; }
        public MelbetecAlarmExtended extended { get; set; }
        public List<MelbetecAlarmSenderInfo> senders { get; set; }
        /// <summary>
        /// Cleared at the start of each Parse and not assigned anywhere else here.
        /// </summary>
        private byte[] originalBytes { get; set; }
        /// <summary>
        /// Set only when Parse has consumed every block without error; Dump and the listener both
        /// rely on it.
        /// </summary>
        public bool fHasMessage { get; set; }

        public MelbetecAlarm()
        {
            fHasMessage = false;
            this.basic = new MelbetecAlarmBasic();
            this.extended = new MelbetecAlarmExtended();
            this.senders = new List<MelbetecAlarmSenderInfo>();
            
        }

        /// <summary>
        /// Returns true only when the basic part decodes and the remaining bytes split exactly into
        /// complete blocks. The same instance can be fed a growing buffer: on each pass, extended
        /// is overwritten and senders is appended to.
        /// </summary>
        public bool Parse(byte[] recvBytes)
        {
            int ix = 0;
            originalBytes = null;

            try
            {
                // Fewer than 20 bytes means the basic part has not fully arrived.
                if (recvBytes.Length < LEN_BASIC_MES)
                {
                    return false;
                }

                byte[] basicBytes = new byte[LEN_BASIC_MES];
                System.Array.Copy(recvBytes, 0, basicBytes, ix, LEN_BASIC_MES);
                ix += LEN_BASIC_MES;

                // The basic parser reads from offset 0 of the full buffer and fails only if its
                // BCD date cannot be decoded.
                if (!basic.Parse(recvBytes))
                {
                    return false;
                }

                while (ix < recvBytes.Length)
                {
                    int idInfo = 0;
                    int messageSize = 0;

                    // At least one byte must remain beyond the 4-byte header, so a block header
                    // with no payload at the very end is treated as incomplete.
                    if (ix + LEN_EXT_MES_HEAD >= recvBytes.Length)
                    {
                        // 可変ブロック部が正しくない
                        return false;
                    }

                    idInfo = MelbetecAlmUtil.GetIntFromBytes(recvBytes, ref ix,2);
                    // 2-byte fields are read as signed, so an ID of zero or of 0x8000 and above
                    // comes back nonpositive and rejects the message.
                    if (idInfo <= 0)
                    {
                        return false;
                    }
                    messageSize = MelbetecAlmUtil.GetIntFromBytes(recvBytes, ref ix,2);
                    if (messageSize <= 0)
                    {
                        return false;
                    }
                    // messageSize counts the header, so the payload is messageSize - 4 bytes. For
                    // example, ID 0x0002 with size 0x0018 (24) needs 20 payload bytes to remain
                    // after the header.
                    if(messageSize - LEN_EXT_MES_HEAD + ix > recvBytes.Length)
                    {
                        // 可変ブロック部が正しくない
                        return false;
                    }

                    byte[] extMesData = new byte[messageSize - LEN_EXT_MES_HEAD];
                    Array.Copy(recvBytes, ix, extMesData, 0, messageSize - LEN_EXT_MES_HEAD);
                    // Advancing by the payload length puts ix on the next block header or at the
                    // end of the buffer.
                    ix += messageSize - LEN_EXT_MES_HEAD;

                    switch (idInfo)
                    {
                        case ID_INFO_EXTENDED_MES:
                            extended.id_info = idInfo;
                            extended.mes_size = messageSize;
                            if (!extended.Parse(extMesData))
                            {
                                return false;
                            }
                            break;
                        case ID_INFO_SENDER_INFO:
                            MelbetecAlarmSenderInfo si = new MelbetecAlarmSenderInfo();
                            si.id_info = idInfo;
                            si.mes_size = messageSize;
                            if (!si.Parse(extMesData))
                            {
                                si = null;
                                return false;
                            }
                            senders.Add(si);
                            break;

                        // Unknown block IDs, including the IPv6 info ID 3, are stepped over
                        // without decoding.
                        default:
                            break;
                    }
                }
                fHasMessage = true;
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Builds a single log line, or an empty one when Parse has not succeeded. Only senders
        /// whose own parse set fHasMessage are listed, numbered from 1.
        /// </summary>
        public string Dump()
        {
            string dstr = string.Empty;
            if (!fHasMessage) return dstr;

            dstr += "SenderIP=" + basic.ipAddr;
            dstr += " DateTime=" + basic.senderDttm.ToString("yyyy/MM/dd HH:mm:ss");
            string almKind = GetAlarmKindStr();
            dstr += " AlarmKind=" + almKind;
            dstr += " CameraNumber=" + basic.camNum;
            // Contains also matches RTRM, so both terminal kinds print the terminal number.
            if (almKind.Contains("TRM"))
            {
                dstr += " TerminalNumber=" + basic.terminalNum;
            }
            if (this.HasExtended())
            {
                dstr += " Category=" + extended.GetCategoryStr();
                dstr += " MessageID=" + extended.mes_id;
                dstr += " ExtendedMes=" + extended.ext_mes;
            }
            else 
            {
                dstr += " Extend=Off";
            }

            int sendCnt = 0;
            foreach (MelbetecAlarmSenderInfo sender in this.senders)
            {
                if (sender.fHasMessage)
                {
                    sendCnt++;
                    dstr += " Sender[" + sendCnt + "]:Mac=" + sender.mac_addr;
                    dstr += " TZ=";
                    // The sender parser has already mapped tz_plus_minus to -1 or 1. Hour and
                    // minute are padded to two digits, so 9 and 0 give "+09:00".
                    dstr += (sender.tz_plus_minus > 0) ? "+" : "-";
                    dstr += sender.tz_hour.ToString("D2") + ":" + sender.tz_min.ToString("D2");
                    dstr += " SummerTime=";
                    dstr += (sender.summer > 0) ? "ON" : "OFF";
                }
            }
            return dstr;
        }

        /// <summary>
        /// The top bit of the extended flag byte marks an extended message: 0x80 or 0x81 gives
        /// true, 0x7F gives false.
        /// </summary>
        public bool HasExtended()
        {
            // 拡張メッセージあり or なし
            return ((basic.extendedFlag & 0x80) == 0x80) ? true : false;
        }

        /// <summary>
        /// Extended messages always report EXT, whatever the kind bits say. Otherwise the 3-bit
        /// kind maps one-to-one onto the eight codes for 0..7.
        /// </summary>
        public string GetAlarmKindStr()
        {
            string kindStr = string.Empty;
            try
            {
                if (this.HasExtended())
                {
                    kindStr = "EXT";
                    return kindStr;
                }
                switch (basic.alarmKind)
                {
                    case 0:
                        kindStr = "INF";
                        break;
                    case 1:
                        kindStr = "TRM";
                        break;
                    case 2:
                        kindStr = "VMD";
                        break;
                    case 3:
                        kindStr = "CMD";
                        break;
                    case 4:
                        kindStr = "SAB";
                        break;
                    case 5:
                        kindStr = "RTRM";
                        break;
                    case 6:
                        kindStr = "AUD";
                        break;
                    case 7:
                        kindStr = "UNK";
                        break;
                }
            }
            catch
            {
            }

            return kindStr;
        }

    }
    //
    //
    // A: 基本メッセージ部(20バイト) 
    //　　アラーム種別等を含む（ファイル末尾まで）
    // 
    public class MelbetecAlarmBasic
    {
        public string ipAddr { get; set; }
        public int logNum { get; set; }
        public DateTime senderDttm { get; set; }
        public int alarmKind { get; set; }
        public int terminalNum { get; set; } // <1..0b(マスク:0x1F:00011111)
        public int camNum { get; set; }
        public int extendedFlag { get; set; }
        public int picSaveFlag { get; set; }
        public int picCount { get; set; }
        public int frameRate { get; set; }
        public int preCount { get; set; }

        public bool fHasMessage { get; set; }

        /// <summary>
        /// Layout: 4-byte IPv4 address, 2-byte log number, 6 BCD date bytes, one byte packing kind
        /// and terminal, camera number, a reserved byte, then five single-byte flags and counts, 20
        /// bytes in all. Returns false only when the date cannot be decoded; other exceptions are
        /// swallowed and leave fHasMessage false.
        /// </summary>
        public bool Parse(byte[] recvBytes)
        {
            int ix = 0;
            try
            {
                byte[] tmpArr;
                tmpArr = new byte[4];
                Array.Copy(recvBytes, ix, tmpArr, 0, 4);
                ix += 4;
                // A 4-byte array builds an IPv4 address, whose text is dotted decimal.
                IPAddress adr = new IPAddress(tmpArr);
                ipAddr = adr.ToString();

                logNum = MelbetecAlmUtil.GetIntFromBytes(recvBytes, ref ix,2);

                senderDttm = MelbetecAlmUtil.GetDateTimeFromBCDBytes(recvBytes, ref ix,6);
                if (senderDttm == DateTime.MinValue) return false;

                byte atc = recvBytes[ix++];
                // The kind sits in the top 3 bits and the terminal in the low 5; for example, byte
                // 0x23 gives alarmKind 1 and terminalNum 3.
                alarmKind = ((atc >> 5) & 0x07);
                terminalNum = (atc & 0x1F);

                camNum = recvBytes[ix++];

                ix++; // 予約

                extendedFlag = recvBytes[ix++];
                picSaveFlag = recvBytes[ix++];
                picCount = recvBytes[ix++];
                frameRate = recvBytes[ix++];
                preCount = recvBytes[ix++];

                fHasMessage = true;
            }
            catch
            {
            }
            return true;
        }

        public bool HasExtendedMessage()
        {
            // 拡張メッセージあり or なし
            return ((extendedFlag & 0x80) == 0x80) ? true : false;
        }
    }

    //
    // B:拡張メッセージ部(４バイト以上) : ＝＝＝＝＝フェイスアラームはこれのみで判定 
    //　　アラームの種類（カテゴリ）とメッセージを含む(N回)
    //
    public class MelbetecAlarmExtended
    {
        public int id_info { get; set; }
        public int mes_size { get; set; }
        public int category { get; set; }
        public int mes_id { get; set; }
        public string ext_mes { get; set; }

        public bool fHasMessage { get; set; }

        // 拡張部分をパースする
        public bool Parse(byte[] recvBytes)
        {
            // Payload layout: category byte, message ID byte, two reserved bytes, then text that
            // may be zero-padded. Any exception, such as one from a payload shorter than 4 bytes,
            // returns false.
            int ix = 0;
            try
            {
                category = MelbetecAlmUtil.GetIntFromBytes(recvBytes, ref ix,1);
                mes_id = MelbetecAlmUtil.GetIntFromBytes(recvBytes, ref ix,1);

                ix += 2; // 予約領域

                byte[] tmpBuf = new byte[recvBytes.Length - ix];
                Array.Copy(recvBytes, ix, tmpBuf, 0, tmpBuf.Length);

                // 後ろがNULL文字列だったら空ける
                int altLen = tmpBuf.Length;
                // Trailing zero bytes are trimmed from the length. Text bytes 'A','B',0,0 give
                // altLen 2 and decode to "AB"; an all-zero tail yields an empty string.
                for (int i = tmpBuf.Length - 1; i >= 0; i--)
                {
                    if (i >= 0)
                    {
                        if (tmpBuf[i] == 0)
                        {
                            altLen--;
                        }
                        else
                            break;
                    }
                }

                // カメラのメッセージ文字コードがＳＨＩＦＴ－ＪＩＳになっているものがあるので
                ext_mes = System.Text.Encoding.GetEncoding("Shift-JIS").GetString(tmpBuf, 0, altLen);
                fHasMessage = true;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Codes outside the listed ones give an empty string.
        /// </summary>
        public string GetCategoryStr()
        {
            string capStr = string.Empty;
            switch (category)
            {
                case 0x01:
                    capStr = "Camera";
                    break;
                case 0x02:
                    capStr = "Recorder";
                    break;
                case 0x03:
                    capStr = "Encoder";
                    break;
                case 0x04:
                    capStr = "AlarmBox";
                    break;
                case 0xFD:
                    capStr = "FaceMatching";
                    break;
                case 0xFE:
                    capStr = "FireAlarm";
                    break;
                case 0xFF:
                    capStr = "SoftRecorder";
                    break;
                default:
                    break;
            }
            return capStr;
        }



        public bool IsFaceMatchingAlarm()
        {
            // Both the category (0xFD) and the message ID (1) must match; other messages in the
            // face-matching category do not count.
            if (category == 0xFD && mes_id == 0x01)
            {
                // FaceMatching アラーム
                return true;
            }
            return false;
        }
    }

    //
    // C:送信者情報部 (30)
    //　　送信元のカメラ情報を含む（ファイル末尾まで）
    //
    public class MelbetecAlarmSenderInfo
    {
        public int id_info { get; set; }
        public int mes_size { get; set; }

        public string mac_addr { get; set; }
        public int camNum { get; set; }
        public DateTime senderDttm { get; set; }
        public int tz_plus_minus { get; set; } // 0:Minus, Other: Plus
        public int tz_hour { get; set; }
        public int tz_min { get; set; }
        public int summer { get; set; }

        public bool fHasMessage { get; set; }

        /// <summary>
        /// Payload layout: 6-byte MAC, 2-byte camera number, 6 BCD date bytes, a sign byte, BCD
        /// hour, BCD minute, a summer-time byte and 2 reserved bytes. Returns false only for an
        /// undecodable date. An exception from a short payload is swallowed and leaves fHasMessage
        /// false, which Dump uses to skip that sender.
        /// </summary>
        public bool Parse(byte[] recvBytes)
        {
            int ix = 0;
            try
            {
                // MAC ADDR
                byte[] tmpArr;
                tmpArr = new byte[6];
                Array.Copy(recvBytes, ix, tmpArr, 0, tmpArr.Length);
                ix += 6;
                // BitConverter gives hyphen-separated uppercase hex pairs, and the hyphens are
                // swapped for colons.
                mac_addr = BitConverter.ToString(tmpArr).Replace('-', ':');

                camNum = MelbetecAlmUtil.GetIntFromBytes(recvBytes, ref ix,2);

                senderDttm = MelbetecAlmUtil.GetDateTimeFromBCDBytes(recvBytes, ref ix,6);
                if (senderDttm == DateTime.MinValue)
                {
                    return false;
                }
                tz_plus_minus = recvBytes[ix++]; // 0:Minus, OtherPlus
                // A raw 0 becomes -1 and any other value becomes 1, so Dump can test the sign with
                // > 0.
                tz_plus_minus = (tz_plus_minus == 0) ? -1 : 1;
                tz_hour = MelbetecAlmUtil.BCDtoInt(recvBytes[ix++]);
                tz_min = MelbetecAlmUtil.BCDtoInt(recvBytes[ix++]); 
                
                summer = recvBytes[ix++];

                ix += 2; // 予約

                fHasMessage = true;
            }
            catch
            {
            }
            return true;
        }

    }

    public static class MelbetecAlmUtil
    {
        /// <summary>
        /// Reads a big-endian unsigned value of 1, 2 or 4 bytes and advances idx. Any other count,
        /// or a read past the end, returns 0.
        /// </summary>
        public static UInt32 GetUInt32FromBytes(byte[] barr, ref int idx, int byteCount)
        {
            UInt32 revs = 0;
            try
            {
                if (byteCount == 1)
                {
                    revs = barr[idx++];
                }
                else if (byteCount == 2)
                {
                    byte[] bytes = GetReverseByteArr(barr, idx, byteCount);
                    idx += byteCount;
                    revs = BitConverter.ToUInt16(bytes, 0);
                }
                else if (byteCount == 4)
                {
                    byte[] bytes = GetReverseByteArr(barr, idx, byteCount);
                    idx += byteCount;
                    revs = BitConverter.ToUInt32(bytes, 0);
                }
            }
            catch
            {
            }
            return revs;
        }


        // 引数idxは自動でインクリメントされる
        // 戻り  : 整数値　エラーの場合 -1
        public static int GetIntFromBytes(byte[] barr, ref int idx, int byteCount)
        {
            // Big-endian 0x00 0x10 returns 16, while 0xFF 0xFF returns -1 because 2 bytes are read
            // as a signed 16-bit value. Counts other than 1, 2 or 4 return -1 and leave idx
            // unchanged.
            int revs = -1;
            try
            {
                if (byteCount == 1)
                {
                    revs = barr[idx++];
                }
                else if (byteCount == 2)
                {
                    byte[] bytes = GetReverseByteArr(barr, idx, byteCount);
                    idx += byteCount;
                    revs = BitConverter.ToInt16(bytes, 0);
                }
                else if (byteCount == 4)
                {
                    byte[] bytes = GetReverseByteArr(barr, idx, byteCount);
                    idx += byteCount;
                    revs = BitConverter.ToInt32(bytes, 0);
                }
            }
            catch (Exception)
            {
            }
            return revs;
        }

        /// <summary>
        /// Copies byteCount bytes and, on little-endian hosts, reverses them so BitConverter
        /// decodes the big-endian wire order. For example, 0x01 0x02 becomes 0x02 0x01 and reads as
        /// 258.
        /// </summary>
        public static byte[] GetReverseByteArr(byte[] barr, int idx, int byteCount)
        {
            byte[] bi = new byte[byteCount];
            Array.Copy(barr, idx, bi, 0, byteCount);

            // リトルエンディアンならリバースする
            if (BitConverter.IsLittleEndian)
            {
                // Intel などの CPU でのバイトオーダー
                return bi.Reverse().ToArray();
            }
            return bi; // Not Reverse
        }
        
        //
        // 通知日時（BCD形式６バイト）を .Net の DateTimeに変換する処理
        //
        // 戻り値：変換できた場合には、DateTimeを返す
        //         エラーの場合には、DateTime.MinValueを返す
        public static DateTime GetDateTimeFromBCDBytes(byte[] barr, ref int idx, int byteCount)
        {
            // Only a 6-byte field is accepted; on this rejection idx is not moved.
            if (byteCount != 6)
            {
                return DateTime.MinValue;
            }
            try
            {
                // BCD(Binary Cord Decimal)コードのため少し複雑
                int year = BCDtoInt(barr[idx++]) + 2000; // 西暦２０００年対応
                int month = BCDtoInt(barr[idx++]);
                int day = BCDtoInt(barr[idx++]);
                int hour = BCDtoInt(barr[idx++]);
                int min = BCDtoInt(barr[idx++]);
                int sec = BCDtoInt(barr[idx++]);

                // The DateTime constructor throws for an impossible month, day or time, and the
                // catch turns that into MinValue, which both parsers treat as failure.
                DateTime dt = new DateTime(year, month, day, hour, min, sec);
                return dt;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        // BCDコードを数字に変える
        public static int BCDtoInt(byte bcd)
        {
            int ret = 0;
            try
            {
                int ic = bcd;
                int lowDigit = ic & 0x0F;
                // Each nibble is one decimal digit, so 0x59 gives 5*10+9 = 59. Nibbles above 9 are
                // not rejected, so 0x1A gives 20.
                ret = (((ic >> 4) & 0x0F) * 10) + lowDigit;
            }
            catch { }
            return ret;
        }

    }

    public class BCDDateTime
    {
        public int year { get; set; }
        public int month { get; set; }
        public int day { get; set; }
        public int hour { get; set; }
        public int min { get; set; }
        public int sec { get; set; }

    }
}
