/*
 * Gives a name to each slot of the common RAM register table, numbered 0 to 59 purely by
 * declaration order, since no member sets an explicit value. The trailing comments repeat those
 * positions, some in decimal only, such as ADC1_SAMPLE and the members from DTF_CALIBRATE_FAILURE
 * on. Only the order decides the values. Several names reappear with a 2 suffix, such as OP_MODE
 * at 1 and OP_MODE2 at 31, or FLW_NOW at 15 and FLW_NOW2 at 45, and each is a separate register
 * with its own number. Inserting or reordering a member shifts every value below it.
 */
namespace NTFMaster.Registers
{
    /// <summary>
    /// 共通Ramレジスタ
    /// </summary>
    public enum SRamRegisterName
    {
        /// <summary>ROM Conformation of Microcomputer</summary>
        VER_ROM,                                    // 0 0000
        /// <summary>運転モード</summary>
        OP_MODE,                                    // 1 0001
        /// <summary>流量制御モード</summary>
        FLW_CNTR_MODE,                              // 2 0002
        /// <summary>目標値入力モード</summary>
        TARGET_IN_MODE,                             // 3 0003
        /// <summary>NTFヒーター加温モード</summary>
        NTF_HEATER_ON_MODE,                         // 4 0004
        /// <summary>NTFログレジスタ</summary>
        NTF_LOG,                                    // 5 0005
        /// <summary>dummy</summary>
        dummy,                                      // 6 0006
        /// <summary>流速PID制御値</summary>
        PID,                                        // 7 0007
        /// <summary>電磁弁制御量（PID出力）</summary>
        PID_OUT,                                    // 8 0008
        /// <summary>電磁弁開口程度</summary>
        MO_APERTURE,                                // 9 0009
        /// <summary>現パルス数</summary>
        MO_PLS_NOW,                                 // 10 0010
        /// <summary>目標パルス数</summary>
        MO_PLS_TARGET,                              // 11 0011
        /// <summary>目標流量アナログ値</summary>
        FLW_TARGET_AD,                              // 12 0012
        /// <summary>目標流量IF値</summary>
        FLW_TARGET_UART,                            // 13 0013
        /// <summary>目標流速</summary>
        FLW_TARGET,                                 // 14 0014
        /// <summary>現流速</summary>
        FLW_NOW,                                    // 15 0015
        /// <summary>メジアン処理流速</summary>
        FLW_NOW_MAVE,                               // 16 0016
        /// <summary>出力処理流速</summary>
        FLW_OUT,                                    // 17 0017
        /// <summary>NTFのTau値1</summary>
        NTF_TAU1,                                   // 18 0018
        /// <summary>NTFのTau値2</summary>
        NTF_TAU2,                                   // 19 0019
        /// <summary>NTFの正規化振幅</summary>
        NTF_Q1,                                     // 20 0020
        /// <summary>NTFの正規化振幅</summary>
        NTF_Q2,                                     // 21 0021
        /// <summary>NTF異常フラグ</summary>
        NTF_DIS_FLG,                                // 22 0022
        /// <summary>流量制御異常フラグ</summary>
        ALM_FLW_CNTR,                               // 23 0023
        /// <summary>減圧異常フラグ</summary>
        ALM_MO_CNTR,                                // 24 0024
        /// <summary>ログ用流量出力値</summary>
        LOG_OUT,                                    // 25  0025
        /// <summary>AD変換サンプル値</summary>
        ADC1_SAMPLE,                                // 26
        /// <summary>アナログ入力</summary>
        ADJ_DAC_IN,                                 // 27 0027
        /// <summary>dummy</summary>
        dummy2,                                     // 28 0028
        /// <summary>メジアン処理流速2</summary>
        FLW_NOW_MAVE2,                              // 29 0029
        /// <summary>目標流速2</summary>
        FLW_TARGET2,                                // 30 0030
        /// <summary>運転モード2</summary>
        OP_MODE2,                                   // 31 0031
        /// <summary>流量制御モード2</summary>
        FLW_CNTR_MODE2,                             // 32 0032
        /// <summary>目標値入力モード2</summary>
        TARGET_IN_MODE2,                            // 33 0033
        /// <summary>流速PID制御値2</summary>
        PID2,                                       // 34 0034
        /// <summary>電磁弁開口程度</summary>
        MO_APERTURE2,                               // 35 0035
        /// <summary>NTF異常フラグ2</summary>
        NTF_DIS_FLG2,                               // 36 0036
        /// <summary>流量制御異常フラグ2</summary>
        ALM_FLW_CNTR2,                              // 37 0037
        /// <summary>減圧異常フラグ2</summary>
        ALM_MO_CNTR2,                               // 38 0038
        /// <summary>アラーム発生待ちタイマ</summary>
        ALM_WAIT_TIME2,                             // 39 0039
        /// <summary>ユニットシリアル番号2</summary>
        SERIAL_NO2,                                 // 40 0040
        /// <summary>補正スパン2</summary>
        NTF_CORRECTION_SPAN2,                       // 41 0041
        /// <summary>補正オフセット2</summary>
        NTF_CORRECTION_OFS2,                        // 42 0042
        /// <summary>弁間調整初期三角パルス幅</summary>
        MO_INIT_PLS_WIDTH,                          // 43 0043
        /// <summary>弁間調整初期三角パルス回転数</summary>
        MO_INIT_PLS_ROT,                            // 44 0044
        /// <summary>制御用流速</summary>
        FLW_NOW2,                                   // 45 0045
        /// <summary>現パルス数</summary>
        MO_PLS_NOW2,                                // 46 0046
        /// <summary>共通Romレジスタ</summary>
        FROM_BYTE,                                  // 47 0047
        /// <summary>微差圧センサアナログ値</summary>
        PS_NOW,                                     // 48 0048
        /// <summary>センサ状態</summary>
        DTF_STATE,                                  // 49 0049
        /// <summary>モデルコード異常</summary>
        DTF_MODEL_ERROR,                            // 50 0050
        /// <summary>通信コネクション異常</summary>
        DTF_DP_CONNECTION_ERROR,                    // 51 0051
        /// <summary>EEPROM異常</summary>
        DTF_E2PROM_ERROR,                           // 52 0052
        /// <summary>EEPROM異常フラグ</summary>
        DTF_E2PROM_ILLEGAL,                         // 53 0053
        /// <summary>自動調整異常</summary>
        DTF_CALIBRATE_FAILURE,                      // 54 
        /// <summary>自動調整リトライ過多</summary>
        DTF_CALIBRATE_RETRY_ERROR,                  // 55
        /// <summary>流水警告</summary>
        DTF_PASSING_WATER,                          // 56
        /// <summary>
        /// Value 57, with no summary. DispoRegisterName also has a member named DUMMY_BYTE_1, at
        /// 13. Because they belong to different enum types, the two names never clash, but their
        /// numbers are unrelated. Code must qualify the name with its enum type and cannot assume
        /// the two values match.
        /// </summary>
        DUMMY_BYTE_1,                                    // 57
        /// <summary>
        /// Value 58, which comes only from its place after DUMMY_BYTE_1. This member and the two
        /// around it are the only ones in this enum without a summary, apart from nothing else.
        /// </summary>
        NTY_Y_COUNTER,                              // 58
        /// <summary>
        /// Value 59 and the last member, so the table names sixty slots, 0 to 59. It ends without a
        /// trailing comma, so appending a member means adding a comma here first. The new member
        /// would then take 60.
        /// </summary>
        TEST_DUMMY                                  // 59
    }
}
