/*
 * Gives a name to each slot of the common ROM register table, from 0 to 99. No member sets an
 * explicit value, so C# numbers them by position: the first member is 0, and each later one is one
 * more than the member before it. The trailing comments repeat those positions in decimal and
 * four-digit form, but they are plain text, so only the declaration order fixes the values.
 * Inserting, removing or swapping a member renumbers every member after it. Appending at the end
 * leaves existing values unchanged.
 */
namespace NTFMaster.Registers
{
    /// <summary>
    /// 共通Romレジスタ
    /// </summary>
    public enum FRomRegisterName
    {
        /// <summary>ユニットシリアル番号</summary>
        SERIAL_NO,                                      // 0 0000
        /// <summary>カスタマID</summary>
        CUST_ID,                                        // 1 0001
        /// <summary>プロダクトID</summary>
        PROD_ID,                                        // 2 0002
        /// <summary>流量出力のメジアン</summary>
        FLW_OUT_MOV_AVE,                                // 3 0003
        /// <summary>流量出力のスパン</summary>
        FLW_OUT_4_20MA_SPAN,                            // 4 0004
        /// <summary>流量出力のオフセット</summary>
        FLW_OUT_4_20MA_OFFSET,                          // 5 0005
        /// <summary>適正流量</summary>
        FLW_RATING,                                     // 6 0006
        /// <summary>流量出力カットオフ</summary>
        FLW_OUT_CUTOFF,                                 // 7 0007
        /// <summary>流量入力カットオフ</summary>
        FLW_IN_CUTOFF,                                  // 8 0008
        /// <summary>アラーム発生流速</summary>
        FLW_LOW_LIMIT,                                  // 9 0009
        /// <summary>流量入力のスパン</summary>
        FLW_IN_RCVQT_SPAN1,                             // 10 0010
        /// <summary>流量入力のオフセット</summary>
        FLW_IN_RCVQT_OFS1,                              // 11 0011
        /// <summary>モータの単位移動量（スパン）</summary>
        MOTOR_MOVE_SPAN,                                // 12 0012
        /// <summary>モータの単位移動量（オフセット）</summary>
        MOTOR_MOVE_OFS,                                 // 13 0013
        /// <summary>流量変化制御</summary>
        FLW_CNG_CONTROL,                                // 14 0014
        /// <summary>バルブ外形状の流量->バルブ開度（FtoV）</summary>
        VALV_FLW_TO_VALVE_FAST,                         // 15 0015
        /// <summary>減圧棄却しきい値</summary>
        Z_MO_AMOUNT_THRESHOLD,                          // 16 0016
        /// <summary>弁駆動判断数7</summary>
        CNG_VALV_MOVE_CONF_LOW,                         // 17 0017
        /// <summary>平均算出時間</summary>
        AVE_CNG_CONF,                                   // 18 0018
        /// <summary>減圧遅延時間1</summary>
        Z_MO_DELAY_1,                                   // 19 0019
        /// <summary>減圧遅延時間2</summary>
        Z_MO_DELAY_2,                                   // 20 0020
        /// <summary>減圧遅延時間3</summary>
        Z_MO_DELAY_3,                                   // 21 0021
        /// <summary>モータの減圧量</summary>
        Z_MO_AMOUNT_MOVE,                               // 22 0022
        /// <summary>バルブ外形状の流量->バルブ開度（FtoV）</summary>
        VALV_FLW_TO_VALVE,                              // 23 0023
        /// <summary>バルブ形状1（FtoV）</summary>
        VALV_FLW_TO_VALVE_10INSIDE,                     // 24 0024
        /// <summary>バルブ形状2（FtoV）</summary>
        VALV_FLW_TO_VALVE_10OVER,                       // 25 0025
        /// <summary>全開位置#1</summary>
        VALV_FULL_POSI,                                 // 26 0026
        /// <summary>中心高さ#1</summary>
        VALV_CNTR_UPPER,                                // 27 0027
        /// <summary>流量制御開始位置</summary>
        VALV_WAIT_POSI,                                 // 28 0028
        /// <summary>基準位置#1</summary>
        VALV_LOWEST_POSI,                               // 29 0029
        /// <summary>移動開始位置</summary>
        VALV_LOWEST_MOVE_POSI,                          // 30 0030
        /// <summary>NTFセンサの種類</summary>
        NTF_SENSOR_TYPE,                                // 31 0031
        /// <summary>NTFパルスの極性</summary>
        NTF_PULSE_POL,                                  // 32 0032
        /// <summary>NTFヒーター電圧</summary>
        NTF_HEATER_VOLT,                                // 33 0033
        /// <summary>NTFヒーター時間</summary>
        NTF_HEATER_mSEC,                                // 34 0034
        /// <summary>異常値アラーム最大流速</summary>
        NTF_DISCONNECT_LV_MAX,                          // 35 0035
        /// <summary>異常値アラーム最小流速</summary>
        NTF_DISCONNECT_LV_MIN,                          // 36 0036
        /// <summary>NTFのQ値１</summary>
        NTF_Q1_CIRCA,                                   // 37 0037
        /// <summary>NTFのQ値２</summary>
        NTF_Q2_CIRCA,                                   // 38 0038
        /// <summary>NTFの振幅最大値１</summary>
        NTF_AMP1_MAX,                                   // 39 0039
        /// <summary>NTFの振幅最小値１</summary>
        NTF_AMP1_MIN,                                   // 40 0040
        /// <summary>NTFの振幅最大値２</summary>
        NTF_AMP2_MAX,                                   // 41 0041
        /// <summary>NTFの振幅最小値２</summary>
        NTF_AMP2_MIN,                                   // 42 0042
        /// <summary>Tau値</summary>
        NTF_C1_MAX,                                     // 43 0043
        /// <summary>
        /// This member has no summary of its own, but like every member here it takes its value
        /// from its position: it follows NTF_C1_MAX (43), so it is 44. The Tau value block from 43
        /// to 48 holds three C1 names and three C2 names. The C1 names run MAX, MIN, MIN_2, while
        /// the C2 names below run MIN_2, MAX, MIN. So a C2 register's number cannot be found by
        /// adding one fixed offset to its C1 counterpart.
        /// </summary>
        NTF_C1_MIN,                                     // 44 0044
        /// <summary>Tau値2</summary>
        NTF_C1_MIN_2,                                   // 45 0045
        /// <summary>
        /// Value 46, directly after NTF_C1_MIN_2 (45). Because the C2 group starts with its MIN_2
        /// entry rather than MAX, the distance to the matching C1 name changes from member to
        /// member. NTF_C1_MIN_2 at 45 to NTF_C2_MIN_2 at 46 is 1, while NTF_C1_MAX at 43 to
        /// NTF_C2_MAX at 47 is 4, and NTF_C1_MIN at 44 to NTF_C2_MIN at 48 is also 4. Mapping
        /// between the two groups therefore needs each member named, not arithmetic on the values.
        /// </summary>
        NTF_C2_MIN_2,                                   // 46 0046
        /// <summary>
        /// Value 47. Moving NTF_C2_MIN_2 below this member to match the C1 order would make this 46
        /// and NTF_C2_MIN_2 48, so both names would point at different registers. Every member from
        /// NTF_DSP_TH (49) onward would stay where it is, because the block keeps six members
        /// either way.
        /// </summary>
        NTF_C2_MAX,                                     // 47 0047
        /// <summary>
        /// Value 48, the last of the six Tau value names. Four of them have no summary: NTF_C1_MIN,
        /// NTF_C2_MIN_2, NTF_C2_MAX and this one. The next member, NTF_DSP_TH, is 49, and its
        /// summary names it as the Tau value threshold.
        /// </summary>
        NTF_C2_MIN,                                     // 48 0048
        /// <summary>Tau値しきい値</summary>
        NTF_DSP_TH,                                     // 49 0049
        /// <summary>濃度変換</summary>
        NTF_DRUG_CONV,                                  // 50 0050
        /// <summary>ランプアップ時ゼロ化</summary>
        NTF_RAMP_UP_ZERO,                               // 51 0051
        /// <summary>ランプダウン時ゼロ化</summary>
        NTF_RAMP_DOWN_ZERO,                             // 52 0052
        /// <summary>アラーム待ち時間</summary>
        ALM_WAIT_TIME,                                  // 53 0053
        /// <summary>アラーム範囲</summary>
        ALM_WAIT_RNG,                                   // 54 0054
        /// <summary>補正スパン</summary>
        NTF_CORRECTION_SPAN,                            // 55 0055
        /// <summary>補正オフセット</summary>
        NTF_CORRECTION_OFS,                             // 56 0056
        /// <summary>バルブ開度->流量に切り替える閾値（PtoF）</summary>
        VALV_FtoP,                                      // 57 0057
        /// <summary>応答昇段駆動判断数</summary>
        VALV_RESPONSE_MOVE_CONF,                        // 58 0058
        /// <summary>補正昇段駆動判断数</summary>
        VALV_STEPUP_MOVE_CONF,                          // 59 0059
        /// <summary>降段駆動判断数</summary>
        VALV_STEPDOWN_MOVE_CONF,                        // 60 0060
        /// <summary>駆動判断数:応答昇段　初速オフセット</summary>
        VALV_RESPONSE_MOVE_CONF_FARST_OST,              // 61 0061
        /// <summary>駆動判断数:補正昇段　初速オフセット</summary>
        VALV_STEPUP_MOVE_CONF_FARST_OST,                // 62 0062
        /// <summary>駆動判断数:降　　　　初速オフセット</summary>
        VALV_STEPDOWN_MOVE_CONF_FARST_OST,              // 63 0063
        /// <summary>駆動判断数:応答昇段　初速スパン</summary>
        VALV_RESPONSE_MOVE_CONF_FARST_SPAN,             // 64 0064
        /// <summary>駆動判断数:補正昇段　初速スパン</summary>
        VALV_STEPUP_MOVE_CONF_FARST_SPAN,               // 65 0065
        /// <summary>駆動判断数:降　　　　初速スパン</summary>
        VALV_STEPDOWN_MOVE_CONF_FARST_SPAN,             // 66 0066
        /// <summary>駆動判断数:応答昇段　低速オフセット</summary>
        VALV_RESPONSE_MOVE_CONF_LOW_OST,                // 67 0067
        /// <summary>駆動判断数:補正昇段　低速オフセット</summary>
        VALV_STEPUP_MOVE_CONF_LOW_OST,                  // 68 0068
        /// <summary>駆動判断数:降　　　　低速オフセット</summary>
        VALV_STEPDOWN_MOVE_CONF_LOW_OST,                // 69 0069
        /// <summary>駆動判断数:応答昇段　低速スパン</summary>
        VALV_RESPONSE_MOVE_CONF_LOW_SPAN,               // 70 0070
        /// <summary>駆動判断数:補正昇段　低速スパン</summary>
        VALV_STEPUP_MOVE_CONF_LOW_SPAN,                 // 71 0071
        /// <summary>駆動判断数:降　　　　低速スパン</summary>
        VALV_STEPDOWN_MOVE_CONF_LOW_SPAN,               // 72 0072
        /// <summary>バルブ制御待ち:応答昇段</summary>
        VALV_RESPONSE_WAIT,                             // 73 0073
        /// <summary>バルブ制御待ち:補正昇段</summary>
        VALV_STEPUP_WAIT,                               // 74 0074
        /// <summary>バルブ制御待ち:降　　　</summary>
        VALV_STEPDOWN_WAIT,                             // 75 0075
        /// <summary>バルブ制御待ち:応答昇段　初速</summary>
        VALV_RESPONSE_WAIT_FARST,                       // 76 0076
        /// <summary>バルブ制御待ち:補正昇段　初速</summary>
        VALV_STEPUP_WAIT_FARST,                         // 77 0077
        /// <summary>バルブ制御待ち:降　　　　初速</summary>
        VALV_STEPDOWN_WAIT_FARST,                       // 78 0078
        /// <summary>バルブ制御待ち:応答昇段　低速</summary>
        VALV_RESPONSE_WAIT_LOW,                         // 79 0079
        /// <summary>バルブ制御待ち:補正昇段　低速</summary>
        VALV_STEPUP_WAIT_LOW,                           // 80 0080
        /// <summary>バルブ制御待ち:降　　　　低速</summary>
        VALV_STEPDOWN_WAIT_LOW,                         // 81 0081
        /// <summary>安定確認:応答昇段</summary>
        VALV_RESPONSE_STABA_IN_CONF,                    // 82 0082
        /// <summary>安定確認:補正昇段</summary>
        VALV_STEPUP_STABA_IN_CONF,                      // 83 0083
        /// <summary>安定確認:降　　　</summary>
        VALV_STEPDOWN_STABA_IN_CONF,                    // 84 0084
        /// <summary>安定確認:応答昇段　低速</summary>
        VALV_RESPONSE_STABA_IN_CONF_LOW,                // 85 0085
        /// <summary>安定確認:補正昇段　低速</summary>
        VALV_STEPUP_STABA_IN_CONF_LOW,                  // 86 0086
        /// <summary>安定確認:降　　　　低速</summary>
        VALV_STEPDOWN_STABA_IN_CONF_LOW,                // 87 0087
        /// <summary>安定調整待ち判断数A</summary>
        VALV_STABA_WAIT,                                // 88 0088
        /// <summary>安定調整カウント判断数A</summary>
        VALV_STABA_OUT_CONF,                            // 89 0089
        /// <summary>安定調整待ち判断数B</summary>
        VALV_STABB_WAIT,                                // 90 0090
        /// <summary>安定調整カウント判断数B</summary>
        VALV_STABB_OUT_CONF,                            // 91 0091
        /// <summary>コントロール範囲閾値A</summary>
        VALV_STABB_IN_CONF_MAX,                         // 92 0092
        /// <summary>コントロール範囲閾値B</summary>
        VALV_STABB_IN_CONF_MIN,                         // 93 0093
        /// <summary>コントロール回数閾値</summary>
        VALV_STABB_IN_COUNT,                            // 94 0094
        /// <summary>流速振れ移動調整数</summary>
        VALV_STABB_MOTOR_STOP_CONF,                     // 95 0095
        /// <summary>安定オーバー移動待ち数:応答昇段</summary>
        VALV_RESPONSE_OVER_MOVE_CONF,                   // 96 0096
        /// <summary>安定オーバー移動待ち数:補正昇段</summary>
        VALV_STEPUP_OVER_MOVE_CONF,                     // 97 0097
        /// <summary>安定オーバー移動待ち数:降　　　</summary>
        VALV_STEPDOWN_OVER_MOVE_CONF,                   // 98 0098
        /// <summary>
        /// Last member, value 99, so the names cover slots 0 through 99, one hundred in all. Unlike
        /// the others, its trailing comment gives only the decimal number. A member appended after
        /// it would receive 100. The lowercase name follows the same positional rule as every other
        /// member. Casting the integer 99 to this enum gives dummy_from, while any integer from 100
        /// up gives an unnamed value that Enum.IsDefined reports as undefined.
        /// </summary>
        dummy_from,                // 99
    }
}
