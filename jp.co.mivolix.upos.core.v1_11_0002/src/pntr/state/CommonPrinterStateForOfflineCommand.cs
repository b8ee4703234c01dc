/*
 * Extends printer state handling for printers that report an offline-command mode. Initialize
 * builds one sub-state object per configured station by reflection, adding "ForOfflineCommand" to
 * each class name, and registers itself as callback on each object. ConfirmCondition checks the
 * station's own offline status, then the shared status, ASB bits, power state and async mode in a
 * fixed order. It holds some exceptions until later checks decide which one to raise.
 * AnalyzeExtASB and AnalyzePowerState update the shared fields under lock(this) and push them into
 * the property struct. UpdatePropStruct adds the offline-execute flag and the per-station offline
 * flags to that struct.
 */
using System;
using jp.co.mivolix.uposcommon;
using System.Text;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// 共通プリンター状態管理クラス（ForOfflineCommand版）
	/// </summary>
	public class CommonPrinterStateForOfflineCommand
		: CommonPrinterState, BaseConfirmStateForOfflineCommand
	{
		/// <summary>
		/// Station numbers passed to the roll-state constructors and used as ConfirmCondition
		/// cases. On the int-constructor path they are the only argument.
		/// </summary>
		private const int STATION_RECEIPT = 0;
		private const int STATION_SLIP = 1;
		private const int STATION_JOURNAL = 2;

		/// <summary>
		/// Power-state values compared with the property struct. AnalyzePowerState folds OFF and
		/// OFFLINE into OFF_OFFLINE, or the reverse, depending on CapPowerReporting.
		/// </summary>
		private const int POWER_STATE_ONLINE = 2001;
		private const int POWER_STATE_OFF = 2002;
		private const int POWER_STATE_OFFLINE = 2003;
		private const int POWER_STATE_OFF_OFFLINE = 2004;

		/// <summary>
		/// Derived from the extended ASB in AnalyzeExtASB and copied into the property struct by
		/// UpdatePropStruct.
		/// </summary>
		protected internal bool     m_bOfflineExecute;

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="objClassStruct">プリンター状態管理クラス格納構造体</param>
		public override void Initialize(PrinterStateClassNameStruct objClassStruct)
		{
			// lock(this) serializes initialization with AnalyzeExtASB and AnalyzePowerState, which
			// lock the same object.
			lock (this)
			{
				if (objClassStruct == null)
				{
					throw new IllegalParameterException(1004, "objClassStruct");
				}

				//各センサーのクラス名取得
				StringBuilder sbClassName = null;
				// Each non-empty class name gets the ForOfflineCommand suffix, so a configured
				// name X becomes XForOfflineCommand. An empty name leaves that station without a
				// state object.
				string strJournalClassName     = objClassStruct.GetJournalClassName();
				string strJournalClassAssemName   = objClassStruct.GetJournalClassAssemName();
				if (!strJournalClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strJournalClassName);
					sbClassName.Append("ForOfflineCommand");
					strJournalClassName = sbClassName.ToString();
				}

				string strReceiptClassName     = objClassStruct.GetReceiptClassName();
				string strReceiptClassAssemName   = objClassStruct.GetReceiptClassAssemName();
				if (!strReceiptClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strReceiptClassName);
					sbClassName.Append("ForOfflineCommand");
					strReceiptClassName = sbClassName.ToString();
				}

				string strSlipClassName      = objClassStruct.GetSlipClassName();
				string strSlipClassAssemName    = objClassStruct.GetSlipClassAssemName();
				if (!strSlipClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strSlipClassName);
					sbClassName.Append("ForOfflineCommand");
					strSlipClassName = sbClassName.ToString();
				}

				string strValidationClassName  = objClassStruct.GetValidationClassName();
				string strValidationClassAssemName  = objClassStruct.GetValidationClassAssemName();
				if (!strValidationClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strValidationClassName);
					sbClassName.Append("ForOfflineCommand");
					strValidationClassName = sbClassName.ToString();
				}

				string strSlipReverseClassName    = objClassStruct.GetSlipReverseClassName();
				string strSlipReverseClassAssemName  = objClassStruct.GetSlipReverseClassAssemName();
				if (!strSlipReverseClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strSlipReverseClassName);
					sbClassName.Append("ForOfflineCommand");
					strSlipReverseClassName = sbClassName.ToString();
				}

				string strInkClassName      = objClassStruct.GetInkClassName();
				string strInkClassAssemName     = objClassStruct.GetInkClassAssemName();
				if (!strInkClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strInkClassName);
					sbClassName.Append("ForOfflineCommand");
					strInkClassName = sbClassName.ToString();
				}

				sbClassName = null;

				// Failures are collected rather than thrown at once, so every configured station
				// is tried before a single error is raised.
				bool bException = false;

				// ジャーナル
				if (!strJournalClassName.Equals(""))
				{
					try
					{
                        // Without an assembly name, the type is resolved by name alone and the
                        // first public constructor taking one int is invoked with the station
                        // number. If no such constructor exists, the field is left unassigned
                        // without error. An unresolved type gives a null Type and ends in the
                        // catch.
                        if (strJournalClassAssemName == null || strJournalClassAssemName.Equals(""))
                        {
                            Type t = Type.GetType(strJournalClassName);

                            foreach (System.Reflection.ConstructorInfo c in t.GetConstructors())
                            {
                                System.Reflection.ParameterInfo[] p = c.GetParameters();
                                if (p.Length == 1 && p[0].ParameterType.ToString() == "System.Int32")
                                {
                                    Type[] param = { typeof(int) };
                                    int iStation = STATION_JOURNAL;
                                    m_JournalState = (BaseRollState)t.GetConstructor(param).Invoke(new object[] { iStation });
                                    m_JournalState.AddStateCallback(this);
                                    break;
                                }
                            }
                        }
                        else
                        {
						    Type t = Type.GetType(strJournalClassName + "," + strJournalClassAssemName);
						    m_JournalState = (BaseRollState)System.Activator.CreateInstance(t, new object[] { STATION_JOURNAL });
						    m_JournalState.AddStateCallback(this);
                        }
					}
					catch (Exception)
					{
						// Any failure here, including a failed cast to BaseRollState, marks the
						// whole initialization as failed.
						bException = true;
					}
				}

				// レシート
				if (!strReceiptClassName.Equals(""))
				{
					try
					{
                        if (strReceiptClassAssemName == null || strReceiptClassAssemName.Equals(""))
                        {
                            Type t = Type.GetType(strReceiptClassName);

                            foreach (System.Reflection.ConstructorInfo c in t.GetConstructors())
                            {
                                System.Reflection.ParameterInfo[] p = c.GetParameters();
                                if (p.Length == 1 && p[0].ParameterType.ToString() == "System.Int32")
                                {
                                    Type[] param = { typeof(int) };
                                    int iStation = STATION_RECEIPT;
                                    m_ReceiptState = (BaseRollState)t.GetConstructor(param).Invoke(new object[] { iStation });
                                    m_ReceiptState.AddStateCallback(this);
                                    break;
                                }
                            }
                        }
                        else
                        {
						    Type t = Type.GetType(strReceiptClassName + "," + strReceiptClassAssemName);
						    m_ReceiptState = (BaseRollState)System.Activator.CreateInstance(t, new object[] { STATION_RECEIPT });
						    m_ReceiptState.AddStateCallback(this);
                        }
					}
					catch (Exception)
					{
						bException = true;
					}
				}

				// スリップ
				if (!strSlipClassName.Equals(""))
				{
					try
					{
                        if (strSlipClassAssemName == null || strSlipClassAssemName.Equals(""))
                        {
                            // Slip-type states use the parameterless constructor. The loop runs at
                            // most once and only if a public constructor exists; the parameters it
                            // reads are not checked. A missing parameterless constructor makes
                            // GetConstructor return null, which ends in the catch.
                            Type t = Type.GetType(strSlipClassName);

                            System.Reflection.ConstructorInfo[] constructors = t.GetConstructors();
                            Type[] param = new Type[0];

                            // パラメータなし
                            for (int i = 0; i < constructors.Length; i++)
                            {
                                System.Reflection.ParameterInfo[] parameters = constructors[i].GetParameters();
                                m_SlipState = (BaseSlipState)t.GetConstructor(param).Invoke(new object[] { });
                                m_SlipState.AddStateCallback(this);
                                break;
                            }
                        }
                        else
                        {
						    Type t = Type.GetType(strSlipClassName + "," + strSlipClassAssemName);
						    m_SlipState = (BaseSlipState)System.Activator.CreateInstance(t, new object[] { });
						    m_SlipState.AddStateCallback(this);
                        }
					}
					catch (Exception)
					{
						bException = true;
					}
				}

				// バリデーション
				if (!strValidationClassName.Equals(""))
				{
					// The suffixed names are compared. When validation names the same class as
					// slip, it shares the slip instance instead of creating a second object. If
					// slip creation failed, that shared value is null and bException is already
					// set.
					if (strValidationClassName.Equals(strSlipClassName))
					{
						m_ValidationState = m_SlipState;
					}
					else
					{
						try
						{
                            if (strValidationClassAssemName == null || strValidationClassAssemName.Equals(""))
                            {
                                Type t = Type.GetType(strValidationClassName);

                                System.Reflection.ConstructorInfo[] constructors = t.GetConstructors();
                                Type[] param = new Type[0];

                                // パラメータなし
                                for (int i = 0; i < constructors.Length; i++)
                                {
                                    System.Reflection.ParameterInfo[] parameters = constructors[i].GetParameters();
                                    m_ValidationState = (BaseSlipState)t.GetConstructor(param).Invoke(new object[] { });
                                    m_ValidationState.AddStateCallback(this);
                                    break;
                                }
                            }
                            else
                            {
							    Type t = Type.GetType(strValidationClassName + "," + strValidationClassAssemName);
							    m_ValidationState = (BaseSlipState)System.Activator.CreateInstance(t, new object[] { });
							    m_ValidationState.AddStateCallback(this);
                            }
						}
						catch (Exception)
						{
							bException = true;
						}
					}
				}

				// スリップ逆向き挿入
				if (!strSlipReverseClassName.Equals(""))
				{
					// Same sharing rule as validation: an identical name reuses the slip instance.
					if (strSlipReverseClassName.Equals(strSlipClassName))
					{
						m_SlipReverseState = m_SlipState;
					}
					else
					{
						try
						{
                            if (strSlipReverseClassAssemName == null || strSlipReverseClassAssemName.Equals(""))
                            {
                                Type t = Type.GetType(strSlipReverseClassName);

                                System.Reflection.ConstructorInfo[] constructors = t.GetConstructors();
                                Type[] param = new Type[0];

                                // パラメータなし
                                for (int i = 0; i < constructors.Length; i++)
                                {
                                    System.Reflection.ParameterInfo[] parameters = constructors[i].GetParameters();
                                    m_SlipReverseState = (BaseSlipState)t.GetConstructor(param).Invoke(new object[] { });
                                    m_SlipReverseState.AddStateCallback(this);
                                    break;
                                }
                            }
                            else
                            {
							    Type t = Type.GetType(strSlipReverseClassName + "," + strSlipReverseClassAssemName);
							    m_SlipReverseState = (BaseSlipState)System.Activator.CreateInstance(t, new object[] { });
							    m_SlipReverseState.AddStateCallback(this);
                            }
						}
						catch (Exception)
						{
							bException = true;
						}
					}
				}

				// インク
				if (!strInkClassName.Equals(""))
				{
					try
					{
                        if (strInkClassAssemName == null || strInkClassAssemName.Equals(""))
                        {
                            Type t = Type.GetType(strInkClassName);

                            System.Reflection.ConstructorInfo[] constructors = t.GetConstructors();
                            Type[] param = new Type[0];

                            // パラメータなし
                            for (int i = 0; i < constructors.Length; i++)
                            {
                                System.Reflection.ParameterInfo[] parameters = constructors[i].GetParameters();
                                m_InkState = (BaseInkState)t.GetConstructor(param).Invoke(new object[] { });
                                m_InkState.AddStateCallback(this);
                                break;
                            }
                        }
                        else
                        {
						    Type t = Type.GetType(strInkClassName + "," + strInkClassAssemName);
						    m_InkState = (BaseInkState)System.Activator.CreateInstance(t, new object[] { });
						    m_InkState.AddStateCallback(this);
                        }
					}
					catch (Exception)
					{
						bException = true;
					}
				}

				// On any failure every station field is cleared, including those built
				// successfully, so no partial set survives. Callbacks already added to those
				// objects are not removed here.
				if (bException)
				{
					m_JournalState			= null;
					m_ReceiptState			= null;
					m_SlipState				= null;
					m_ValidationState		= null;
					m_SlipReverseState		= null;
					m_InkState				= null;
					throw new PrinterStateException(-1, "Sub class instance is not created.");
				}

				// プロパティ用情報構造体を初期化する
				m_PrinterStatePropStruct = new PrinterStatePropStructForOfflineCommand();

				// The property and ink structs are recreated on every Initialize call.
				m_PrinterStateInkStruct = new PrinterStateInkStruct();

				// 現時点のステートを規定する
				if (m_SlipState != null)
				{
					// The current slip state prefers slip, then validation, then slip reverse.
					// This choice drives the slip cases of ConfirmCondition, AnalyzeExtASB and
					// UpdatePropStruct.
					m_CurrentSlipState = m_SlipState;
				}
				else if (m_ValidationState != null)
				{
					m_CurrentSlipState = m_ValidationState;
				}
				else if (m_SlipReverseState != null)
				{
					m_CurrentSlipState = m_SlipReverseState;
				}
				else
				{
					m_CurrentSlipState = null;
				}

				// 能力情報構造体を初期化する
				if (m_PrinterStateCapStruct == null)
				{
					// Created only when absent, so capability values survive a repeated
					// Initialize, unlike the property struct.
					m_PrinterStateCapStruct = new PrinterStateCapStructForOfflineCommand();
				}
			}
		}

		/// <summary>
		/// 渡されたステーションの対して同時出力を行うのに適したステータスかどうか
		/// を確認します。
		/// </summary>
		/// <param name="iStation">確認するステーション</param>
		public override void ConfirmCondition(int iStation)
		{
			// The single-argument form never requests the all-offline base check.
			ConfirmCondition(iStation, false);
		}

		/// <summary>
		/// 渡されたステーションの対して同時出力を行うのに適したステータスかどうか
		/// を確認します。
		/// </summary>
		/// <param name="iStation">確認するステーション</param>
		/// <param name="bAllOffline">trueの場合は基底クラスで確認する</param>
		public virtual void ConfirmCondition(int iStation, bool bAllOffline)
		{
			// Station 7, or an explicit all-offline request, hands the whole check to the base
			// class and skips every step below.
			if ((iStation == 7) || (bAllOffline == true))
			{
				base.ConfirmCondition(iStation);
				return;
			}

			bool bConfirmCommon = false;
			PrinterStateException posOfflineException = null;
			PrinterStateException posNotErrorException = null;
			// The caller's station is kept for the async check at the end. Station 9 is treated as
			// receipt until then: it runs the receipt null check and the offline comparisons but
			// gets its own async rule.
			int tmpStaion = iStation;

            if (iStation == 9)
            {
                iStation = STATION_RECEIPT;
            }

			switch (iStation)	// ステーション別処理
			{
				// Journal, receipt and slip-type stations require their state object, then jump
				// into the shared block with bConfirmCommon set. Stations entering at -1 or 8 skip
				// the shared status comparison.
				case STATION_JOURNAL:
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(1004);
					}
					bConfirmCommon = true;
					goto case -1;

				case STATION_RECEIPT:
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(1004);
					}
					bConfirmCommon = true;
					goto case -1;

				case STATION_SLIP:
				case 5:
				case 6:
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(1004);
					}
					bConfirmCommon = true;
					goto case -1;

				case -1:
				case 7:
				case 8:
					try
					{
						ConfirmOfflineIndependentStation(iStation);	// 独立ステータス比較
					}
					catch (PrinterStateException posE)
					{
						// Codes 0, 201 and 5004 are held rather than thrown, so later checks
						// decide which error wins. Any other code propagates at once.
						if ((posE.GetErrorCode() == 0)
							|| (posE.GetErrorCode() == 201)
							|| (posE.GetErrorCode() == 5004))
						{
							posOfflineException = posE;	// CheckASBで判定するので保留
						}
						else
						{
							throw posE;	// 致命的エラーはスロー
						}
					}

					if (bConfirmCommon)
					{
						switch (iStation)
						{
							case STATION_SLIP:
							case 5:
							case 6:
								// On a slip-type station that is offline, a held 201 is raised
								// before the shared status is compared. This casts
								// m_CurrentSlipState.
								if (((BaseSlipStateForOfflineCommand)m_CurrentSlipState).GetSlpOffline() == true)
								{
									if (posOfflineException != null)
									{
										if (posOfflineException.GetErrorCode() == 201)
										{
											throw posOfflineException;
										}
									}
								}
								break;
						}

						// For the shared comparison, 1137 raises a held 201 if one exists and a
						// new code 0 otherwise. Code 1 is held and raised only after the ASB and
						// power checks pass. IllegalParameterException passes through unchanged.
						try
						{
							ConfirmConditionSt(iStation);			// 共有ステータス比較
						}
						catch (IllegalParameterException iPE)
						{
							throw iPE;
						}
						catch (PrinterStateException posE)
						{
							if (posE.GetErrorCode() == 1137)
							{
								if (posOfflineException != null)
								{
									if (posOfflineException.GetErrorCode() == 201)
									{
										throw posOfflineException;
									}
								}

								throw new PrinterStateException(0,
									"The device is offline.");
							}
							else if (posE.GetErrorCode() == 1)
							{
								posNotErrorException = posE;
							}
							else
							{
								throw posE;	// 致命的エラーはスロー
							}
						}
					}

					// CheckASBで判定
					bool bASBResult = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());

					// A held 0 or 5004 is raised only when CheckASB reports the offline mask set
					// in the current ASB. A held 201 is never raised at this point.
					if (bASBResult)
					{
						if (posOfflineException != null
							&& (posOfflineException.GetErrorCode() != 201))
						{
							throw posOfflineException;
						}
					}

					// スリップの排出があれば呼ぶ
					if ((m_CurrentSlipState != null)
						&& ((iStation != STATION_SLIP)
							&& (iStation != 6)
							&& (iStation != 5)))
					{
						try
						{
							// Non-slip stations also run the current slip state's own check. For
							// example, a receipt request fails if that check throws.
							m_CurrentSlipState.ConfirmCondition(iStation);
						}
						catch (PrinterStateException posE)
						{
							throw posE;
						}
					}

					if ((bASBResult)
						&& ((posOfflineException != null) && (posOfflineException.GetErrorCode() != 201)))
					{
						if ((m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
							&& (m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_OFF_OFFLINE))
						{
							throw new PrinterStateException(2004,
								"The power supply of the printer is off or the printer is offline.");
						}
						else
						{
							throw new PrinterStateException(0,
								"The device is offline.");
						}
					}
					// The held code-1 exception from the shared comparison surfaces only after
					// every offline check has passed.
					if (posNotErrorException != null)
					{
						throw posNotErrorException;
					}
					// Off-offline power blocks output even with no held offline error, but only
					// when CapPowerReporting is 1.
					if ((m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
						&& (m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_OFF_OFFLINE))
					{
						throw new PrinterStateException(2004,
							"The power supply of the printer is off or the printer is offline.");
					}

					// With the caller's station restored, 9 checks only the async flag, 5 and 6
					// check both flags, and 0 to 2 check only the EJ async flag. Stations -1 and 8
					// check neither.
					iStation = tmpStaion;

					switch (iStation)
					{
						case 5:
						case 6:
							if ((m_bAsyncMode == true) || (m_bEJAsyncMode == true))
							{
								throw new PrinterStateException(3,
									"Under asynchronous output.");
							}
							break;

						case 9:
							if (m_bAsyncMode == true)
							{
								throw new PrinterStateException(3,
									"Under asynchronous output.");
							}
							break;

						case STATION_RECEIPT:
						case STATION_SLIP:
						case STATION_JOURNAL:
							if (m_bEJAsyncMode == true)
							{
								throw new PrinterStateException(3,
									"Under asynchronous output.");
							}
							break;
					}
					break;

				default:
					throw new IllegalParameterException(1004);
			}
        }// --end ConfirmCondition

        /// <summary>
        /// 状態を監視して、オフラインかどうか確認する
        /// </summary>
        public override void ConfirmOffline()
        {
            // The last non-null assignment wins, so receipt beats journal and journal beats slip.
            // With no station present, 0 is used, which equals STATION_RECEIPT.
            int iStation = 0;
            if (m_SlipState != null)
            {
                iStation = STATION_SLIP;
            }
            if (m_JournalState != null)
            {
                iStation = STATION_JOURNAL;
            }
            if (m_ReceiptState != null)
            {
                iStation = STATION_RECEIPT;
            }

            try
            {
                ConfirmOfflineIndependentStation(iStation);	// 独立ステータス比較
            }
            catch (PrinterStateException posE)
            {
                // Unlike ConfirmCondition, codes 0, 201 and 5004 are discarded rather than raised
                // later. The CheckASB result is ignored, so afterwards only the power state can
                // fail the call.
                if ((posE.GetErrorCode() != 0)
                    && (posE.GetErrorCode() != 201)
                    && (posE.GetErrorCode() != 5004))
                {
                    throw posE;	// 致命的エラーはスロー
                }
            }

            CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
            if ((m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
                && (m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_OFF_OFFLINE))
            {
                throw new PrinterStateException(2004,
                    "The power supply of the printer is off or the printer is offline.");
            }
        }

		/// <summary>
		/// 拡張ASBから状態を解析し、メンバ変数に格納する
		/// </summary>
		/// <param name="iExtASB">拡張ASB</param>
		public override void AnalyzeExtASB(int iExtASB)
		{
			lock (this)
			{
				m_iExtAsb = iExtASB;

				// The cast requires the ForOfflineCommand capability struct, which Initialize
				// creates only when no struct existed before.
				int i = ((PrinterStateCapStructForOfflineCommand)m_PrinterStateCapStruct).GetExtASB_OfflineExecute();
				m_bOfflineExecute = CheckASB(iExtASB, i);

				// アイテム個別の拡張ステータス解析処理
				if (m_JournalState != null)
				{
					// Only journal, receipt and the current slip state receive the extended ASB.
					// Ink and non-current slip states do not.
					m_JournalState.AnalyzeExtASB(iExtASB);
				}
				if (m_ReceiptState != null)
				{
					m_ReceiptState.AnalyzeExtASB(iExtASB);
				}
				if (m_CurrentSlipState != null)
				{
					m_CurrentSlipState.AnalyzeExtASB(iExtASB);
				}

				// Runs after every sub-state has analyzed the ASB, so the offline flags it reads
				// from them are current.
				UpdatePropStruct();
			}
		}

		/// <summary>
		/// メンバ変数でプロパティ用情報構造体を更新する
		/// </summary>
		protected override void UpdatePropStruct()
		{
			// Base fields are set first and the offline fields are layered on top. The casts
			// require the Initialize-created property struct and sub-states derived from the
			// ForOfflineCommand base types.
			base.UpdatePropStruct();

			// OfflineCommand属性のセット
			((PrinterStatePropStructForOfflineCommand)m_PrinterStatePropStruct).SetOfflineExecute(m_bOfflineExecute);

			// RecOffline属性のセット
			if (m_ReceiptState != null)
			{
				((PrinterStatePropStructForOfflineCommand)m_PrinterStatePropStruct).SetRecOffline(
					((BaseRollStateForOfflineCommand)m_ReceiptState).GetRecOffline());
			}

			// SlpOffline属性のセット
			if (m_CurrentSlipState != null)
			{
				((PrinterStatePropStructForOfflineCommand)m_PrinterStatePropStruct).SetSlpOffline(
					((BaseSlipStateForOfflineCommand)m_CurrentSlipState).GetSlpOffline());
			}
		}

		/// <summary>
		/// 電源に関する状態を解析し、オブジェクトの状態を更新する
		/// </summary>
		/// <param name="iPower">電源制御状態値</param>
		public virtual void AnalyzePowerState(int iPower)
		{
			int tempPowerState;
			bool bWasOffline;

			lock (this)
			{
				tempPowerState = iPower;
				// The raw value is stored before any remapping below.
				m_iLastPowerState = iPower;

				// Values 1 and OFF clear the slip selection and the got-ASB flag. Value 1 also
				// resets the ink cover to closed and returns without touching the power state,
				// while OFF also invalidates the ASB with -1.
				if ((tempPowerState == POWER_STATE_OFF) || (tempPowerState == 1))
				{
					if (m_CurrentSlipState != null)
					{
						try
						{
							m_CurrentSlipState.SetSelect(-1);
						}
						catch (Exception)
						{
						}
					}

					m_bGotASB = false;

					if (tempPowerState == 1)
					{
						// カバー状態を閉じに戻す
						if (m_InkState != null)
						{
							m_InkState.SetCoverStatus(false);
						}
						return;
					}

					m_iAsb = -1;
				}

				if (tempPowerState == POWER_STATE_OFF
					|| tempPowerState == POWER_STATE_OFFLINE)
				{
					// With CapPowerReporting 1, OFF and OFFLINE both become OFF_OFFLINE (2002 or
					// 2003 becomes 2004). With 2, OFF_OFFLINE becomes OFFLINE (2004 becomes 2003).
					if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
					{
						tempPowerState = POWER_STATE_OFF_OFFLINE;
					}
				}
				else if (tempPowerState == POWER_STATE_OFF_OFFLINE
					&& m_PrinterStateCapStruct.GetCapPowerReporting() == 2)
				{
					tempPowerState = POWER_STATE_OFFLINE;
				}

				// The remapped value is kept here before capability 0 forces the reported value to
				// 0.
				m_iTempPowerState = tempPowerState;

				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 0)
				{
					tempPowerState = 0;
				}

				// 通知予定の値とPowerStateに差があった場合のみ通知
				if (m_PrinterStatePropStruct.GetPowerState() != tempPowerState)
				{
					// Reached only when the value changes. bWasOffline records that the previous
					// property value was 0, so moving from 0 to ONLINE updates the property
					// without a notification.
					bWasOffline = false;
					if (m_PrinterStatePropStruct.GetPowerState() == 0)
						bWasOffline = true;

					// Offline-type values are suppressed while m_bBuzzer is set and otherwise need
					// CheckNotifyOffline. For example, with CapPowerReporting 2 and an error state
					// outside 5001 to 5004, 2003 is neither stored nor notified.
					if (!m_bBuzzer
						|| ((tempPowerState != POWER_STATE_OFFLINE) && (tempPowerState != POWER_STATE_OFF_OFFLINE)))
					{
						if (CheckNotifyOffline()
							|| ((tempPowerState != POWER_STATE_OFFLINE) && (tempPowerState != POWER_STATE_OFF_OFFLINE)))
						{
							try
							{
								// An IllegalParameterException from the setter is swallowed, and
								// the notification below still runs.
								m_PrinterStatePropStruct.SetPowerState(tempPowerState);
							}
							catch (IllegalParameterException)
							{
							}

							if (!bWasOffline || ((tempPowerState != POWER_STATE_ONLINE) && (tempPowerState != 0)))
							{
								NotifyPowerState(tempPowerState, null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// オフライン関連の電源状態を通知するかどうかを判定する
		/// </summary>
		protected bool CheckNotifyOffline()
		{
			// CapPowerReporting 1 always allows the notification. Otherwise only error states 5001
			// to 5004 allow it.
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
			{
				return true;
			}

			int iErrorState = m_PrinterStatePropStruct.GetErrorState();

			if (iErrorState == 5001)
			{
				return true;
			}
			if (iErrorState == 5002)
			{
				return true;
			}
			if (iErrorState == 5003)
			{
				return true;
			}
			if (iErrorState == 5004)
			{
				return true;
			}

			return false;
		}
	}// end of class
}
