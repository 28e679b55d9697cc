using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using AlmeVo.Properties;
using AlmeVo.Utils;

namespace AlmeVo.Model
{
    /// <summary>
    /// Display model for one set of readings and settings from the climate processor. Raw fields
    /// keep the controller's byte values. The *_trans, *_TEXT and flag properties are derived from
    /// them and store nothing of their own, so each raw setter must raise change notifications for
    /// every derived property that reads it.
    /// </summary>
    public class CalletorDataModelInput : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Signed so it can hold outdoor temperatures below zero.
        /// </summary>
        private sbyte _tAS; //Температура воздуха наружная []
        private byte _tKS; //Температура воздуха в серверной []

        private byte _tVS; //Температура стола горячей воды []
        private byte _tVP; //Температура возвратной трубы от адэкса []

        private byte _tTS; //Температура стекла теплицы над столом []
        private byte _tTL; //Температура листа над столом []
        private byte _tTC; //Средняя температура растения [0,1 С]

        /// <summary>
        /// Signed so it can hold the -128 value that means no signal.
        /// </summary>
        private sbyte _sERVO; //Сигнал от термометра дистанционного управления [] (Если нет сигнала, содержит –128°С)

        private byte _tMIN; //Минимальная температура ночью
        private byte _tMAX; //Максимальная температура днем
        private byte _kMAX; //Максимально возможное открытие форточки

        private byte _tVC;
        private byte _nPL1;
        private byte _nPL;
        private byte _nPD;
        private byte _nPVP;
        private byte _nTC;
        private byte _pOC_L;
        private byte _pRIZNAKY;
        private byte _pOC_VP;
        private byte _cAS;
        private byte _cASN;
        private byte _dOB;
        private byte _dOBN;
        private byte _sW1;
        private byte _sW2;
        private byte _pRIZNAKY_03;

        #endregion Fields


        #region Properties

        /// <summary>
        /// Температура воздуха наружная [0.1 С]
        /// </summary>
        public sbyte TAS_sig
        {
            get { return _tAS; }
            set
            {
                _tAS = value;
                OnPropertyChanged(p => p.TAS_sig);
            }
        }

        /// <summary>
        /// Температура воздуха в серверной [0.1 С]
        /// </summary>
        public byte TKS
        {
            get { return _tKS; }
            set
            {
                _tKS = value;
                OnPropertyChanged(p => p.TKS);
            }
        }


        /// <summary>
        /// Температура стола горячей воды [0.1 С]
        /// </summary>
        public byte TVS
        {
            get { return _tVS; }
            set
            {
                _tVS = value;
                OnPropertyChanged(p => p.TVS);
            }
        }

        /// <summary>
        /// Температура возвратной трубы от адэкса [0.1 С]
        /// </summary>
        public byte TVP
        {
            get { return _tVP; }
            set
            {
                _tVP = value;
                OnPropertyChanged(p => p.TVP);
            }
        }


        /// <summary>
        /// Температура стекла теплицы над столом [0.1 С]
        /// </summary>
        public byte TTS
        {
            get { return _tTS; }
            set
            {
                _tTS = value;
                OnPropertyChanged(p => p.TTS);
            }
        }

        /// <summary>
        /// Температура листа над столом [0.1 С]
        /// </summary>
        public byte TTL
        {
            get { return _tTL; }
            set
            {
                _tTL = value;
                OnPropertyChanged(p => p.TTL);
            }
        }

        /// <summary>
        /// Средняя температура растения [0.1 С]
        /// </summary>
        public byte TTC
        {
            get { return _tTC; }
            set
            {
                _tTC = value;
                OnPropertyChanged(p => p.TTC);
            }
        }

        /// <summary>
        /// Сигнал от термометра дистанционного управления [] 
        /// (Если нет сигнала, содержит –128°С)
        /// </summary>
        public sbyte SERVO_sig
        {
            get { return _sERVO; }
            set
            {
                _sERVO = value;
                OnPropertyChanged(p => p.SERVO_sig);
            }
        }


        /// <summary>
        /// Минимальная температура ночью
        /// </summary>
        public byte TMIN
        {
            get { return _tMIN; }
            set
            {
                _tMIN = value;
                OnPropertyChanged(p => p.TMIN);
                // DOB_text and DOBN_trans choose their branch by comparing TMIN with 15, so they
                // must be refreshed when TMIN changes.
                OnPropertyChanged(p => p.DOB_text);
                OnPropertyChanged(p => p.DOBN_trans);
            }
        }

        /// <summary>
        /// Максимальная температура днем
        /// </summary>
        public byte TMAX
        {
            get { return _tMAX; }
            set
            {
                _tMAX = value;
                OnPropertyChanged(p => p.TMAX);
            }
        }

        /// <summary>
        /// Максимально возможное открытие форточки
        /// </summary>
        public byte KMAX
        {
            get { return _kMAX; }
            set
            {
                _kMAX = value;
                OnPropertyChanged(p => p.KMAX);
            }
        }

        /// <summary>
        /// Заданная температура воздуха
        /// </summary>
        public byte TVC
        {
            get { return _tVC; }
            set
            {
                _tVC = value;
                OnPropertyChanged(p => p.TVC);
                // TVC_trans is computed from TVC, so it has to be refreshed here as well.
                OnPropertyChanged(p => p.TVC_trans);
            }
        }

        /// <summary>
        /// Shows TVC shifted down by TVC_trans_diff, and the setter adds it back. With TVC = 200
        /// and a diff of 180 it reads 20. Results outside 0..255 wrap in the byte cast in an
        /// unchecked context.
        /// </summary>
        public byte TVC_trans
        {
            get { return (byte)(TVC - TVC_trans_diff); }
            set { TVC = (byte)(value + TVC_trans_diff); }
        } 
        //Заданная температура воздуха(ction)

        public int TVC_trans_diff { get; set; }


        /// <summary>
        /// Заданное число полузакрытых (минимально закрытых) форточек 
        /// (чтобы исключить сквозняки)
        /// </summary>
        public byte NPL1
        {
            get { return _nPL1; }
            set
            {
                _nPL1 = value;
                OnPropertyChanged(p => p.NPL1);
            }
        }

        /// <summary>
        /// Заданное число открытых форточек с наветренной стороны
        /// </summary>
        public byte NPL
        {
            get { return _nPL; }
            set
            {
                _nPL = value;
                OnPropertyChanged(p => p.NPL);
                OnPropertyChanged(p => p.NPL_trans);
            }
        }

        /// <summary>
        /// Shows a quarter of NPL using integer division. NPL = 10 reads as 2, and writing 2 stores
        /// 8, so the remainder is lost on a round trip. In an unchecked context, writing 64 or more
        /// wraps; 64 stores 0.
        /// </summary>
        public int NPL_trans
        {
            get { return NPL/4; }
            set { NPL = (byte) (4*value); }
        }

        /// <summary>
        /// Заданное число открытых форточек с подветренной стороны
        /// </summary>
        public byte NPD
        {
            get { return _nPD; }
            set
            {
                _nPD = value;
                OnPropertyChanged(p => p.NPD);
                OnPropertyChanged(p => p.NPD_trans);
            }
        }

        /// <summary>
        /// Same quarter scaling and truncation as NPL_trans: NPD = 7 reads as 1, and writing 1
        /// stores 4.
        /// </summary>
        public int NPD_trans
        {
            get { return NPD/4; }
            set { NPD = (byte)(4 * value); }
        }

        /// <summary>
        /// Заданное число открытых форточек с вертикальными приводами с наветренной стороны
        /// (с форточками, если они есть, на подветренной стороне)
        /// </summary>
        public byte NPVP
        {
            get { return _nPVP; }
            set
            {
                _nPVP = value;
                OnPropertyChanged(p => p.NPVP);
                OnPropertyChanged(p => p.NPVP_trans);
            }
        }

        /// <summary>
        /// Same quarter scaling and truncation as NPL_trans, applied to NPVP.
        /// </summary>
        public int NPVP_trans
        {
            get { return NPVP/4; }
            set { NPVP = (byte)(4 * value); }
        }

        /// <summary>
        /// Заданное число открытых центральных перегородок (тепловых экранов) в data_06
        /// </summary>
        public byte NTC
        {
            get { return _nTC; }
            set
            {
                _nTC = value;
                OnPropertyChanged(p => p.NTC);
            }
        }

        /// <summary>
        /// Целое число, 0-100%, соответствующее числу открытых форточек до диапазона, 
        /// в котором должны открыться вертикальные форточки. Обычно, 80%.
        /// </summary>
        public byte POC_L
        {
            get { return _pOC_L; }
            set
            {
                _pOC_L = value;
                OnPropertyChanged(p => p.POC_L);
            }
        }

        /// <summary>
        /// Признаки заданных значений сигналов управления (boolean) подробное описание в Сборник алгоритмов и программ адаптивного энергосберегающего климат-процессора Адэкс-01, стр 27
        /// </summary>
        public byte PRIZNAKY
        {
            get { return _pRIZNAKY; }
            set
            {
                // Every flag property below reads this byte, so all of them are raised together. A
                // new bit accessor must be added to this list.
                _pRIZNAKY = value;
                OnPropertyChanged(p => p.PRIZNAKY);
                OnPropertyChanged(p => p.P_BLH);
                OnPropertyChanged(p => p.P_BLV);
                OnPropertyChanged(p => p.P_KH);
                OnPropertyChanged(p => p.P_PC);
                OnPropertyChanged(p => p.P_KV);
                OnPropertyChanged(p => p.P_PRM);
                OnPropertyChanged(p => p.TM);
                OnPropertyChanged(p => p.Reserved1);
                // DOB_text and DOBN_trans depend on P_PRM, bit 5 of this byte.
                OnPropertyChanged(p => p.DOB_text);
                OnPropertyChanged(p => p.DOBN_trans);
            }
        }

        /// <summary>
        /// bit 0 - нижняя блокировка форточек
        /// </summary>
        public bool P_BLH {get { return (PRIZNAKY&0x01)>0; }}


        /// <summary>
        /// bit 1 - верхняя блокировка форточек
        /// </summary>
        public bool P_BLV {get { return (PRIZNAKY&0x02)>0; }}


        /// <summary>
        /// bit 2 - признак включения горизонтального нагревания
        /// </summary>
        public bool P_KH {get { return (PRIZNAKY&0x04)>0; }}


        /// <summary>
        /// bit 3 - признак включения форточек
        /// </summary>
        public bool P_PC {get { return (PRIZNAKY&0x08)>0; }}

        
        /// <summary>
        /// bit 4 - признак включения täckterm_vp
        /// </summary>
        public bool P_KV {get { return (PRIZNAKY&0x10)>0; }}


        /// <summary>
        /// bit 5 - признак включения верхнего проветривания
        /// </summary>
        public bool P_PRM {get { return (PRIZNAKY&0x20)>0; }}


        /// <summary>
        /// bit 6 - наличие термометра в листе
        /// </summary>
        public bool TM {get { return (PRIZNAKY&0x40)>0; }}

        
        /// <summary>
        /// bit 7 - зарезервировано (пусто)
        /// </summary>
        public bool Reserved1 {get { return (PRIZNAKY&0x80)>0; }}

        


        /// <summary>
        /// Целое число, 0-100%, соответствующее числу открытых форточек 
        /// до диапазона, в котором должны работать автоматические горизонтальные приводы
        /// </summary>
        public byte POC_VP
        {
            get { return _pOC_VP; }
            set
            {
                _pOC_VP = value;
                OnPropertyChanged(p => p.POC_VP);
            }
        }

        /// <summary>
        /// Текущее направление ветра: 0 – С3, 1 – СЗ, 2 – 83, 3 – Ю3, 
        /// 4 – ЮВ, 5 – 82, 6 – ВС, 7 – СВ.(120;-////-)
        /// </summary>
        public byte CAS
        {
            get { return _cAS; }
            set
            {
                _cAS = value;
                OnPropertyChanged(p => p.CAS);
            }
        }

        /// <summary>
        /// Максимальная скорость ветра с данной стороны [м/с]
        /// </summary>
        public byte CASN
        {
            get { return _cASN; }
            set
            {
                _cASN = value;
                OnPropertyChanged(p => p.CASN);
                OnPropertyChanged(p => p.CASN_trans);
                // CASN_trans and CASN_BackColor both test CASN for 145 and change together.
                OnPropertyChanged(p => p.CASN_BackColor);
            }
        }

        /// <summary>
        /// Количество сек. до перехода на следующую позу
        /// </summary>
        public byte DOB
        {
            get { return _dOB; }
            set
            {
                _dOB = value;
                OnPropertyChanged(p => p.DOB);
                // DOB_text subtracts DOB, so the text changes on every DOB update.
                OnPropertyChanged(p => p.DOB_text);
            }
        }

        /// <summary>
        /// Количество сек. для завершения текущей позы проветривания
        /// </summary>
        public byte DOBN
        {
            get { return _dOBN; }
            set
            {
                _dOBN = value;
                OnPropertyChanged(p => p.DOBN);
                OnPropertyChanged(p => p.DOBN_trans);
                // DOBN feeds both DOBN_trans and DOB_text.
                OnPropertyChanged(p => p.DOB_text);
            }
        }

        /// <summary>
        /// Слово состояния 1 - Код состояния 1 Побитовая интерпретация слов состояния см. в п. ?.
        /// </summary>
        public byte SW1
        {
            get { return _sW1; }
            set
            {
                _sW1 = value;
                OnPropertyChanged(p => p.SW1);
            }
        }

        /// <summary>
        /// Слово состояния 2 - Код состояния 2
        /// </summary>
        public byte SW2
        {
            get { return _sW2; }
            set
            {
                _sW2 = value;
                OnPropertyChanged(p => p.SW2);
            }
        }


        /// <summary>
        /// Признаки заданных значений сигналов управления
        /// </summary>
        public byte PRIZNAKY_03
        {
            get { return _pRIZNAKY_03; }
            set
            {
                // The flag and text properties below read this byte; DOB_text depends on bits 4
                // and 6.
                _pRIZNAKY_03 = value;
                OnPropertyChanged(p => p.PRIZNAKY_03);
                OnPropertyChanged(p => p.P_TAS);
                OnPropertyChanged(p => p.P_LETO);
                OnPropertyChanged(p => p.P_LETO_TEXT);
                OnPropertyChanged(p => p.P_TKS);
                OnPropertyChanged(p => p.TUV);
                OnPropertyChanged(p => p.TUV_TEXT);
                OnPropertyChanged(p => p.PT);
                OnPropertyChanged(p => p.PT_TEXT);
                OnPropertyChanged(p => p.Re1);
                OnPropertyChanged(p => p.Re1_TEXT);
                OnPropertyChanged(p => p.Re2);
                OnPropertyChanged(p => p.Re2_TEXT);
                OnPropertyChanged(p => p.Re3);
                OnPropertyChanged(p => p.Re3_TEXT);
                OnPropertyChanged(p => p.DOB_text);
            }
        } 

        /// <summary>
        /// bit 0 - Температура воздуха на улице ниже принятой
        /// (0 - выше, 1 - ниже температуры контроля температуры воздуха на улице)
        /// </summary>
        public bool P_TAS {get { return (PRIZNAKY_03&0x01)>0; }}

        /// <summary>
        /// bit 1 - Уличная температура для данной поры года 
        /// (0 - зимняя, 1 - летняя)
        /// </summary>
        public bool P_LETO {get { return (PRIZNAKY_03&0x02)>0; }}

        /// <summary>
        /// Localized via the "Summer" and "Winter" keys, chosen by bit 1 of PRIZNAKY_03.
        /// </summary>
        public string P_LETO_TEXT { get { return P_LETO ? Localization.Get("Summer") : Localization.Get("Winter"); } }


        /// <summary>
        /// bit 2 - Температура воздуха в серверной ниже принятой
        /// (0 - выше, 1 - ниже температуры контроля температуры в серверной)
        /// </summary>
        public bool P_TKS {get { return (PRIZNAKY_03&0x04)>0; }}


        /// <summary>
        /// bit 3 - Обобщенный признак разности температур
        /// (0 - управление форточками + центр. перегорожей, 1 - только центр. перегорожей)
        /// </summary>
        public bool TUV {get { return (PRIZNAKY_03&0x08)<=0; }}

        /// <summary>
        /// TUV is true when bit 3 is clear, so "On" here means the bit is 0.
        /// </summary>
        public string TUV_TEXT { get { return TUV ? Localization.Get("On") : Localization.Get("Off"); } }


        /// <summary>
        /// bit 4 - Обобщенный признак разности точек росы (0 - рассчитывается, 1 - не рассчитывается)
        /// </summary>
        public bool PT {get { return (PRIZNAKY_03&0x10)<=0; }}

        /// <summary>
        /// PT is true when bit 4 is clear, so "On" here means the bit is 0.
        /// </summary>
        public string PT_TEXT { get { return PT ? Localization.Get("On") : Localization.Get("Off");} }


        /// <summary>
        /// bit 5 - Обобщенный признак разности температур 
        /// (0 - рассчитывается, 1 - не рассчитывается)
        /// </summary>
        public bool Re1 {get { return (PRIZNAKY_03&0x20)>0; }}

        public string Re1_TEXT { get { return Re1 ? Localization.Get("On") : Localization.Get("Off"); } }



        /// <summary>
        /// bit 6 - Признак, ветро-солнечная станция присутствует  
        /// (0 - присутствует, 1 - не присутствует)
        /// </summary>
        public bool Re3 {get { return (PRIZNAKY_03&0x40)>0; }}

        public string Re3_TEXT { get { return Re3 ? Localization.Get("On") : Localization.Get("Off"); } }



        /// <summary>
        /// bit 7 - Зарезервировано
        /// </summary>
        public bool Re2 {get { return (PRIZNAKY_03&0x80)>0; }}

        public string Re2_TEXT { get { return Re2 ? Localization.Get("On") : Localization.Get("Off"); } }





        /// <summary>
        /// CASN is shown times ten. For example, 12 displays as "120". The raw value 145 (1450
        /// after scaling) is shown as the "Off" text instead of a number.
        /// </summary>
        public string CASN_trans
        {
            get
            {
                if (10 * CASN == 1450) return Localization.Get("Off");
                return (10*CASN).ToString();
            }
        }

        /// <summary>
        /// Uses the same 145 test as CASN_trans and must stay in step with it: red for that value,
        /// the normal window colour otherwise.
        /// </summary>
        public Color CASN_BackColor
        {
            get
            {
                return 10 * CASN == 1450 ? Color.Red : SystemColors.Window;
            }
        }


        /// <summary>
        /// Reads back 10 * DOBN only while bit 5 of PRIZNAKY is set. Otherwise it ignores DOBN and
        /// returns 10 when TMIN is below 15, or 1440 when it is not.
        /// </summary>
        public int DOBN_trans
        {
            get
            {
                if (P_PRM)
                    return 10*DOBN;
                else if (TMIN < 15)
                    return 10;
                return 1440;
            }
            // Integer division drops the remainder, so writing 125 stores 12 and reads back 120.
            // In an unchecked context a value of 2560 or more wraps in the byte cast; 2600 stores
            // 4.
            set { DOBN = (byte)(value/10); }
        }


        /// <summary>
        /// Seconds left until the next ventilation step, as text. It shows "-" when bit 4 of
        /// PRIZNAKY_03 is set (PT false) or bit 6 is clear (Re3 false), and also when the result is
        /// zero or negative. It reads PRIZNAKY, PRIZNAKY_03, TMIN, DOB and DOBN, so each of their
        /// setters raises DOB_text; a new input here needs the same.
        /// </summary>
        public string DOB_text
        {
            get
            {
                if (!PT) return "-";
                if (!Re3) return "-";
                // The byte operands are promoted to int, so DOBN below DOB gives a negative diff
                // instead of wrapping, and that case falls through to "-".
                int diff;
                // Example: with P_PRM set, DOBN = 30 and DOB = 12 give 10 * 18 = 180.
                if (P_PRM)
                    diff = 10*(DOBN - DOB);
                else
                {
                    // When TMIN is 15 or more, the fixed 144 replaces DOBN. For example, DOB = 100
                    // gives 10 * 44 = 440.
                    if (TMIN < 15)
                        diff = 10*(DOBN - DOB);
                    else
                        diff = 10*(144 - DOB);
                }
                if (diff > 0)
                    return diff.ToString();
                else
                    return "-";
            }
        }
        #endregion Properties

        /// <summary>
        /// Fixes the base method's type argument to this class, so p => p.Property compiles.
        /// </summary>
        private void OnPropertyChanged(Expression<Func<CalletorDataModelInput, object>> expression)
        {
            base.OnPropertyChanged(expression);
        }
    }
}
