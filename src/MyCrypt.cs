using UnityEngine;
using System;

namespace Vellabex
{
    /// <summary>
    /// 인증 & 복호화함수
    /// </summary>
    public class MyCryptAuthen
    {
        static Int32 m_Temp;
        static string m_DevSpecID;
        static string KeyName;			
	static string[] substitutionStringList = new string[16];
	static string[] indivencrypted_str = new string[9];
	// 치환형식 압축해제를 위한 문자열 생성
        static string strTemp;
        static string m_ChangeString;
        // 디버깅 툴 검사
        public static void IsDebugging()
        {
            // 디버깅 코드가 맞으면 통과!
            m_Temp = PlayerPrefs.GetInt("_DebugCode", 0);

            // Only 3 passes. Any other value is reset to 0 before quitting.
            if (m_Temp != 3)
            {
                PlayerPrefs.SetInt("_DebugCode", 0);
                Application.Quit();
            }
        }        

        // 게임 고유번호 받는 함수
        public static int GetGameID()
        {
            m_Temp = PlayerPrefs.GetInt("_GameUniqID", -1);

            // The fallback value means the key was never stored. Application.Quit does not stop
            // this method, so the value is still returned.
            if (m_Temp == -1)
            {
                PlayerPrefs.SetInt("_DebugCode", 0);
                Application.Quit();
            }
            return m_Temp;
        }

        // 임시 인증번호 받는 함수
        public static string GetKey()
        {
            KeyName = PlayerPrefs.GetString("_GameAuthenID", "rjs");

            if (KeyName == "rjs")
            {
                PlayerPrefs.SetInt("_DebugCode", 0);
                Application.Quit();
            }
            return KeyName;
        }

        // 단말고유정보를 받아오는 함수
        public static string GetDevSpecID()
        {
            m_DevSpecID = PlayerPrefs.GetString("_DevSpecID", "198536");

            if (m_DevSpecID == "198536")
            {
                PlayerPrefs.SetInt("_DebugCode", 0);
                Application.Quit();
            }
            return m_DevSpecID;
        }
		
		//치환형식 압축해제를 위한 문자열 생성 시작
        public static void SetStringTable(Int32 m_GameID, string s)
        {
            m_ChangeString = s;

            for (int i = 0; i < (m_GameID+1); i++)
            {
                m_Temp = (i % 13) + 1;

                // Each round swaps the first and last m_Temp characters (1 to 13) around the
                // middle, then swaps the two 14-character halves. This needs s to be at least 28
                // characters, and the round count is m_GameID+1, so ID 0 still gets one round.
                m_ChangeString = m_ChangeString.Substring(28 - m_Temp, m_Temp) + m_ChangeString.Substring(m_Temp, 28 - (m_Temp * 2)) + m_ChangeString.Substring(0, m_Temp);
                m_ChangeString = m_ChangeString.Substring(14, 14) + m_ChangeString.Substring(0, 14);
            }

            strTemp = "";
            for (int i = 0; i < 28; i++)
            {
                for (int j = 0; j < 28; j++)
                {
                    strTemp += m_ChangeString.Substring(i, 1) + m_ChangeString.Substring(j, 1);
                }
            }

            for (int i = 0; i < 16; i++)
            {
                // 28×28 pairs give 784 pairs, which fills exactly 16 lists of 49 pairs. A pair in
                // list j decodes to hex digit j.
                substitutionStringList[i] = strTemp.Substring(i * 49 * 2, 98);
            }
        }
		
		
		
		// 암호화된 문자열을 해제하여 입력한 값과 얼마나 맞는지 확인
        public static Int32 IsAuthen(string str1, string str2)
        {
            string m_str = "";
			
			bool blProc = false;
            for (int i = 0; i < 9; i++)
            {
                // str1 needs at least 18 characters. A pair found in no list adds no digit, so the
                // shorter result cannot match.
                indivencrypted_str[i] = str1.Substring(i * 2, 2);
            }
            for (int i = 0; i < 9; i++)
            {
                blProc = false;
                for (int j = 0; j < 16; j++)
                {
                    for (int k = 0; k < 49; k++)
                    {
                        if (indivencrypted_str[i] == substitutionStringList[j].ToString().Substring(k * 2, 2))
                        {
                            m_str += Convert.ToString(j, 16);
                            blProc = true;

                            break;
                        }
                    }
                    if (blProc == true)
                        break;
                }
            }

            if (m_str == str2)
                return 0;

            PlayerPrefs.SetInt("_DebugCode", 0);
            Application.Quit();

            return -1;
        }
    }

	public class MyCrypt
    {
        static Int32 m_Temp;
		
		private static string m_BaseString = "abcdfghjkmpqrtuvwxyz23456789";
		static string[] substitutionStringList = new string[16];
		static string[] indivencrypted_str = new string[9];
        // 치환형식 압축해제를 위한 문자열 생성
        static string strTemp;
        static string m_DevSpecID;
        static string m_ChangeString;

        // 디버깅 툴 검사
        public static Int32 IsDebugging()
        {
            // 디버깅 코드가 3이면 다음레벨(게임)로 로딩
            m_Temp = PlayerPrefs.GetInt("_DebugCode", 0);

            if (m_Temp == 3)
            {
                Application.LoadLevel(Application.loadedLevel + 1);
                return m_Temp;
            }
            PlayerPrefs.SetInt("_DebugCode", 0);            
            return 0;
        }


        //치환형식 압축해제를 위한 문자열 생성 시작
        public static void SetStringTable(Int32 m_GameID, string s)
        {
            m_ChangeString = s;

            for (int i = 0; i < (m_GameID+1); i++)
            {
                m_Temp = (i % 13) + 1;

                m_ChangeString = m_ChangeString.Substring(28 - m_Temp, m_Temp) + m_ChangeString.Substring(m_Temp, 28 - (m_Temp * 2)) + m_ChangeString.Substring(0, m_Temp);
                m_ChangeString = m_ChangeString.Substring(14, 14) + m_ChangeString.Substring(0, 14);
            }

            strTemp = "";
            for (int i = 0; i < 28; i++)
            {
                for (int j = 0; j < 28; j++)
                {
                    strTemp += m_ChangeString.Substring(i, 1) + m_ChangeString.Substring(j, 1);
                }
            }

            for (int i = 0; i < 16; i++)
            {
                substitutionStringList[i] = strTemp.Substring(i * 49 * 2, 98);
            }
        }

        // 입력값과 게임ID로 암호화된 문자열로 변환하는 함수
        public static string CryptLoad(string strVal, string pkey, Int32 m_GameID)
        {
            strTemp = strVal;
            m_DevSpecID = "";
            string strChkSum = "";

            // gameID를 32로 나눈 나머지값으로 자릿수를 정함
            m_Temp = m_GameID % 32;
            // gameID를 32로 나눈 몫으로 치환시킬 자릿수를 정함
            Int32 m_SubTemp = m_GameID / 32;

            // 스트링 자릿수 체크
            if (strTemp.Length < 32)
            {
                while (strTemp.Length < 32)
                {
                    // This pads 5 characters at a time, so it may overshoot. For example, 20
                    // characters become 35, and the next step keeps the last 32.
                    strTemp = "98536" + strTemp;
                }
            }

            // 스트링 자릿수 체크2
            if (strTemp.Length > 32)
            {
                strTemp = strTemp.Substring(strTemp.Length - 32, 32);
            }


            // 스트링에서 계산된 값만큼 왼쪽 문자를 이동
            // ex) 0123456789 => 3456789012 (왼쪽문자3개 이동시킴)
            strTemp = strTemp.Substring(m_Temp, 32 - m_Temp) + strTemp.Substring(0, m_Temp);

            // 위에서 구한 몫을 이용하여 치환할 자릿수를 결정
            strTemp = strTemp.Substring(m_SubTemp * 8, 32 - (m_SubTemp * 8)) + strTemp.Substring(0, m_SubTemp * 8);


            m_SubTemp += 2;
            m_Temp++;



            // 정해진 idx 에 따른 문자열을 치환
            // 각 Block의 Checksum 값을 뺀 나머지 문자값을 리턴함
            for (int i = 0; i < 4; i++)
            {
                // idx에 따른 문자열 치환
                m_Temp = (Mathf.Clamp(((m_SubTemp * m_Temp) % 10) - 1, 0, 7));
                // 계산된 idx 값을 Checksum 문자열에 추가함
                strChkSum += strTemp.Substring((i * 8) + m_Temp, 1) + CheckSum(strTemp.Substring((i * 8), 8));
                // 제대로 계산되었는지 알기 위해 필요한 스트링값을 저장
                m_DevSpecID += strTemp.Substring((i * 8) + m_Temp, 1) + CheckSum1(strTemp.Substring((i * 8), 8));
                m_Temp++;
            }
            // 문자열 전체의 Checksum을 String에 추가하고 해당 값도 m_DevSpecID에 추가
            strChkSum += CheckSum(strTemp);
            m_DevSpecID += CheckSum1(strTemp);

            strChkSum = strChkSum.Replace("1", "m");
            strChkSum = strChkSum.Replace("0", "j");

            strChkSum = strChkSum.Replace("e", "g");
            strChkSum = strChkSum.Replace("s", "z");


            // GameID를 10으로 나눈 나머지를 변수로 설정
            m_SubTemp = m_GameID % 10;
            // GameID를 10으로 나눈 몫을 변수로 설정
            m_Temp = m_GameID / 10;

            // The length is at least 11, so indices 9 and 10 used below always exist. Index 9 is
            // the last digit of m_GameID.
            strChkSum = strChkSum + m_SubTemp.ToString() + m_Temp.ToString();
            strChkSum = strChkSum.Replace("1", "h");
            strChkSum = strChkSum.Replace("0", "k");



            strTemp = strChkSum;
            strChkSum = "";

            // 맥어드레스 복호화 키값
            string newPinKey = pkey;
            // pkey needs at least 7 characters. The result is 9, one for each encrypted character.
            newPinKey = newPinKey.Substring(0, 3) + strTemp.Substring(9, 1) +
                        newPinKey.Substring(3, 2) + strTemp.Substring(10, 1) +
                        newPinKey.Substring(5, 2);

            // 9자의 암호화된 문자열값 추출
            strChkSum = strTemp.Substring(0, 9);

            // 9문자에 맥어드레스 복호화 키값을 하나씩 넣음
            strTemp = "";
            for (int i = 0; i < 9; i++)
            {
                strTemp += strChkSum.Substring(i, 1) + newPinKey.Substring(i, 1);
            }

            // 위치값을 읽어서 메인문자열에 치환함
            strChkSum = "";

            for (int i = 0; i < strTemp.Length; i++)
            {
                // Positions 7 and 13 hold the two ID digits inserted into newPinKey, so they are
                // copied without substitution.
                if (i == 7 | i == 13)
                {
                    strChkSum += strTemp.Substring(i, 1);
                }
                else
                {
                    // Every character reaching here must be in m_BaseString, or IndexOf returns -1
                    // and Substring throws. The earlier Replace calls turn 0, 1, e and s into
                    // letters that are in it. pkey must likewise use only those characters.
                    m_Temp = m_BaseString.IndexOf(strTemp.Substring(i, 1));
                    strChkSum += m_ChangeString.Substring(m_Temp, 1);
                }

                // 18 characters are split into three groups of six, giving a 20-character result.
                if ((i + 1) % 6 == 0 && i != strTemp.Length - 1)
                {
                    strChkSum += "-";
                }
            }
            return strChkSum;
        }

        // 암호화된 문자열을 해제하여 입력한 값과 얼마나 맞는지 확인
        public static Int32 DecryptID(string str1, Int32 gameid)
        {
            string m_str = "";
			
			bool blProc = false;
            for (int i = 0; i < 9; i++)
            {
                indivencrypted_str[i] = str1.Substring(i * 2, 2);
            }
            for (int i = 0; i < 9; i++)
            {
                blProc = false;
                for (int j = 0; j < 16; j++)
                {
                    for (int k = 0; k < 49; k++)
                    {
                        if (indivencrypted_str[i] == substitutionStringList[j].ToString().Substring(k * 2, 2))
                        {
                            m_str += Convert.ToString(j, 16);
                            blProc = true;

                            break;
                        }
                    }
                    if (blProc == true)
                        break;
                }
            }

            // This compares against m_DevSpecID from the most recent CryptLoad, so CryptLoad and
            // SetStringTable must run first. Both classes keep their tables separately.
            if (m_str == m_DevSpecID)
            {
                RegValue(gameid, str1);
                // 3 is the same value IsDebugging accepts as _DebugCode.
                return 3;
            }
            return 2;
        }


        // 레지 저장 후 다음 레벨 호출
        static void RegValue(Int32 gameid, string keyname)
        {
            PlayerPrefs.SetInt("_GameUniqID", gameid);
            PlayerPrefs.SetString("_GameAuthenID", keyname);
            PlayerPrefs.SetString("_DevSpecID", m_DevSpecID);
            // Loading happens before DecryptID returns 3.
            Application.LoadLevel(Application.loadedLevel + 1);
        }

        /// <summary>
        /// Checksum값을 1자리의 문자로 변환합니다.
        /// </summary>
        static char CheckSum(string m_HexVal)
        {
            Int32 m_Val = 0;
            for (int i = 0; i < m_HexVal.Length; i++)
            {
                // 1자리1자리의 16진수를 변환하여
                // m_val 에 값을 추가함
                m_Val += Convert.ToInt32(m_HexVal.Substring(i, 1), 16);
            }

            // 값들을 계산하여 나온 m_Val을 10으로 나눈 나머지값을 주는 방식
            return (Convert.ToChar((m_Val % 10) + 112));
        }

        static string CheckSum1(string m_HexVal)
        {
            Int32 m_Val = 0;
            for (int i = 0; i < m_HexVal.Length; i++)
            {
                m_Val += Convert.ToInt32(m_HexVal.Substring(i, 1), 16);
            }
            return Convert.ToString((m_Val % 10) + 3, 16);
        }

        /// <summary>
        /// 디버깅여부 설정
        /// </summary>
        public static Int32 Setting(Int32 val)
        {
            PlayerPrefs.SetInt("_DebugCode", val);
            return val;
        }

        /// <summary>
        /// 영문자는 잘못된 문자는 생략하고 영문숫자의 조합인지 체크
        /// </summary>
        public static Int32 CheckAlphaBeta(string strTmp, Int32 size)
        {
            // Only '2' to '9' and 'a' to 'z' pass, minus e, i, l, n, o and s, which are exactly
            // the letters absent from m_BaseString.
            if (strTmp.Length != size) return -1;

            char[] arr = strTmp.ToCharArray();

            for (int i = 0; i < size; i++)
            {
                // 2 밑으로는 에러
                if (Convert.ToByte(arr[i]) < 50) return -1;
                // 9와 a 사이 문자는 에러
                if (Convert.ToByte(arr[i]) > 57 &&
                    Convert.ToByte(arr[i]) < 97) return -1;
                // z 위로는 에러
                if (Convert.ToByte(arr[i]) > 122) return -1;
            }

            // e, i, l, o, n, s가 포함되어있으면 에러
            if (strTmp.IndexOf("e") > -1) return -1;
            if (strTmp.IndexOf("i") > -1) return -1;
            if (strTmp.IndexOf("l") > -1) return -1;
            if (strTmp.IndexOf("o") > -1) return -1;
            if (strTmp.IndexOf("n") > -1) return -1;
            if (strTmp.IndexOf("s") > -1) return -1;

            return 1;
        }
    }
}
