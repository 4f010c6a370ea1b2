/*
 * Gathers school-calendar figures from the database and INI files and returns them as string
 * arrays, often with a placeholder-token array paired index by index with a value array. The
 * figures are holiday and event rows, monthly and semester class-day counts, and vacation day
 * counts. Several public methods come as pairs: one opens a connection from ConStr2, delegates to
 * an overload that takes an open OleDbConnection, and then closes it. INI files are read from
 * paths relative to the working directory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using System.Drawing.Printing;

using System.Data.OleDb;
using System.Text.RegularExpressions;




namespace dravalio.schoolmaster.g_siilsu_get
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads huhangsa rows whose huha is 0, 31, 50 or 3, in huno order, and returns two lists.
        /// The first holds huha "3" rows whose nayoung text lacks "방학"; the second holds every
        /// other matched row. An syear of "0" disables the per-year filter; any other value must be
        /// all digits.
        /// </summary>
        public List<string>[] get_huupil_gonghuil(string syear, bool conv3num_mdno, OleDbConnection Conn)
        {
            List<string> huupil_data = new List<string>();
            List<string> huupil_gonghuil = new List<string>();

            // The column name is "y" plus syear, so syear "2" filters on y2 = '1'. The digit check
            // below runs before the command executes, so a non-numeric value never reaches the
            // database.
            string mm = "Select shmd, nayoung, huha, yuil, huno From huhangsa Where huha in ('0', '31', '50', '3') and y" + syear +" = '1' order by huno";
            if (syear == "0"){
                mm = "Select shmd, nayoung, huha, yuil, huno From huhangsa Where huha in ('0', '31', '50', '3') order by huno";
            }
            else if (!Regex.IsMatch(syear ?? "", "^[0-9]+$"))
            {
                throw new ArgumentException("syear");
            }

            OleDbCommand comm2m = new OleDbCommand(mm, Conn);
            OleDbDataReader reader = comm2m.ExecuteReader();

            while (reader.Read())
            {
                // Column 4 is huno; when conv3num_mdno is set, it goes through conv_3_int before
                // becoming the record's first field.
                string huno = reader[4].ToString();
                if(conv3num_mdno){
                    huno = conv_3_int(huno);
                }
                string shmd = reader[0].ToString();
                // Despite its name, yuil holds column 1, nayoung.
                string yuil = reader[1].ToString();

                // Record layout is huno, shmd, conv_mmdd_view_yuil of shmd, then the nayoung text,
                // joined by "レ"; consumers split on that character.
                string huno_shmd = huno + "レ" + shmd + "レ" + conv_mmdd_view_yuil(shmd, Conn) + "レ" + yuil;

                // A huha "3" row whose text contains "방학" is dropped from both lists.
                if (reader[2].ToString() == "3")
		        {
                    if(!yuil.Contains("방학")){
			            huupil_data.Add(huno_shmd);
                    }
                }
                else
                {
		            huupil_gonghuil.Add(huno_shmd);
                }
 
            }
            reader.Close();

            
            return new List<string>[]{huupil_data, huupil_gonghuil};
        }


        /// <summary>
        /// Owns the connection for one call: opens ConStr2, delegates to the overload, closes.
        /// </summary>
        public string[][] get_month_suupilsi_huupil(string syear)
        {
		    OleDbConnection Conn = new OleDbConnection(ConStr2);
		    Conn.Open();
            string[][] week_infos = get_month_suupilsi_huupil(syear, Conn);
            Conn.Close();
            return week_infos;
        }


        /// <summary>
        /// Returns four arrays. ci and hu are untouched placeholder tokens; mm holds class-day
        /// values matching ci by index, and sg holds non-class-day values matching hu. Indices run
        /// March to February, then semester and total slots.
        /// </summary>
        public string[][] get_month_suupilsi_huupil(string syear, OleDbConnection Conn)
        {
            string[] ci = new string[] { "$3i", "$4i", "$5i", "$6i", "$7i", "$8i", "$9i", "$10i", "$11i", "$12i", "$1i", "$2i", "$ai", "$bi", "$ci" };
            string[] mm = new string[] { "$3i", "$4i", "$5i", "$6i", "$7i", "$8i", "$9i", "$10i", "$11i", "$12i", "$1i", "$2i", "$ai", "$bi", "$ci" };
            string[] hu = new string[] { "$3h", "$4h", "$5h", "$6h", "$7h", "$8h", "$9h", "$10h", "$11h", "$12h", "$1h", "$2h", "$ch" };
            

            //전체 월별 수업일수 데이터 가져오기
            string[] month_data = get_monthilsu_all(Conn, syear);

            // hakgi_data needs at least three entries: first semester, second semester and total.
            string[] hakgi_data = get_suupilsu_hakgi(Conn, syear, "", "");


            // month_data must hold at least twelve entries, because the loop below reads indices 0
            // to 11.
            for (int i = 0; i < month_data.Length; i++)
            {
                mm[i] = month_data[i];
            }
            
            mm[12] = hakgi_data[0]; //1학기수업일수
            mm[13] = hakgi_data[1]; //2학기수업일수
            mm[14] = hakgi_data[2]; //총수업일수

            int[] sum6 = new int[] { 0, 0, 0, 0, 0, 0 };
            // Month lengths follow the same March-to-February order as the placeholders, so index
            // 11 is February.
            int[] month_days = new int[] {31, 30, 31, 30, 31, 31, 30, 31, 30, 31, 31, 28};
            string[] sg = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", ""  };

            // A yun2 value of "29" in inis.ini switches February to 29 days.
            string yun2 = inicls.IniControl.getIni(".\\inis.ini", "ayear", "yun2");
            if (yun2 == "29") { month_days[11] = 29; }

            bool ilsu6 = false;
            for (int i = 0; i < month_days.Length; i++)
            {
                string ilsu = month_data[i];

                // A value shorter than six characters is a single count applied to all six slots.
                // For example, March "20" gives 31 - 20 = 11, which is added to every running
                // total.
                if (ilsu.Length < 6)
                {
                    int ilsu_ = month_days[i] - int.Parse(ilsu);
                    sg[i] = ilsu_.ToString();
                    for(int k = 0; k < 6; k++){
                        sum6[k] += ilsu_;
                    }
                    
                }
                else
                {
                    ilsu6 = true;
                    // A longer value is a comma list with one count per slot. March
                    // "20,20,20,21,21,21" becomes "11,11,11,10,10,10", and each slot adds to its
                    // own total.
                    string[] ils = ilsu.Split(new char[] { ',' });

                    string add0 = "";
                    for (int k = 0; k < ils.Length; k++)
                    {
                        int some = month_days[i] - int.Parse(ils[k]);
                        add0 += some.ToString() + ",";
                        sum6[k] += (some);
                    }
                    sg[i] = add0.TrimEnd(new char[] { ',' });
                }
            }

            // sg[12] collapses to one number when all six totals agree; otherwise it keeps the
            // six-part comma list.
            if (sum6[0] == sum6[1]
             && sum6[1] == sum6[2]
             && sum6[2] == sum6[3]
             && sum6[3] == sum6[4]
             && sum6[4] == sum6[5]
             ){
                sg[12] = sum6[0].ToString();
            }else{
                string add0 = "";
                for (int k = 0; k < sum6.Length; k++)
                {
                    add0 += sum6[k].ToString() + ",";
                }
                sg[12] = add0.TrimEnd(new char[] { ',' });
            }


            // When any month carried a per-slot list and a specific syear was given, each
            // six-or-more-part entry in mm and sg is narrowed to that syear's value. An syear of
            // "0" keeps the full lists.
            if(ilsu6 && syear != "0"){
                fix_year_olny(mm, syear);
                fix_year_olny(sg, syear);
            }


            return new string[][] {ci, mm, hu, sg};
        }
                
        /// <summary>
        /// Rewrites the array in place. Each entry with at least six comma parts becomes part
        /// syear-1, so syear "3" picks the third value; entries with fewer parts stay as they are.
        /// syear must parse to at least 1.
        /// </summary>
        private void fix_year_olny(string[] a, string syear){

            int year_d = (int.Parse(syear) - 1);
            for (int i = 0; i < a.Length; i++)
            {
                string[] ct = a[i].Split(new char[] { ',' });
                if (ct.Length >= 6 ){
                    a[i] = ct[year_d];
                }
            }
        }
        /// <summary>
        /// Returns placeholder tokens in [0] and matching values in [1]: school name with "초"
        /// appended, base year, grade text and class.
        /// </summary>
        public string[][] get_schoolinfo()
        {
            string[] a = new string[] { "○○초", "20○○", "○학년", "○반" };
            
            string mst = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
            string[] b = new string[] { "○○초", "20○○", "○학년", "○반" };
            b[0] = mst + "초";
            //기본년도
            mst = inicls.IniControl.getIni(".\\inis.ini", "ayear", "ayear");
            b[1] = mst;
            //학년 정보
            mst = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            // A stored "0" yields an empty grade text instead of "0학년".
            if (mst == "0" || mst == "0"){
                mst = "";
            }else{
                mst += "학년";
            }
            b[2] = mst;
            //반 정보
            mst = inicls.IniControl.getIni(".\\usd.ini", "login", "aban");
            b[3] = mst;
            return new string[][] { a, b };
        }





        public string[][] get_banghak_ilsu()
        {
	        OleDbConnection Conn = new OleDbConnection(ConStr2);
	        Conn.Open();

            string[][] str = get_banghak_ilsu(Conn);
	        Conn.Close();

            return str;
        }
        
        
        /// <summary>
        /// Returns six vacation placeholders in [0] and their day counts in [1]: summer, winter,
        /// year-end, two short breaks, and the total. Each label initially in day2 is overwritten.
        /// </summary>
        public string[][] get_banghak_ilsu(OleDbConnection Conn)
        {
            string[] day1 = new string[] { "$여방du", "$겨방du", "$말방du", "$1단방du", "$2단방du", "$총방du" };
            string[] day2 = new string[] { "0_여름방학일수", "1_겨울방학일수", "2_학년말방학일수", "3_1학기단기방학일수", "4_2학기단기방학일수", "5_총방학일수" };
            
            int baseno2 = 0;
            int baseno3 = 0;
            int baseno5_m = 0;
            int baseno6_m = 0;
            int baseno7_m = 0; 
		
            string winter_kind = "";

            //방학정보 가져오기
            OleDbCommand comm333 = new OleDbCommand("Select abase, basemd, baseno From basesmmd", Conn);
            OleDbDataReader data333 = comm333.ExecuteReader();

            // Each row's abase code selects which base number to keep. A code seen twice keeps the
            // last row read, and an absent code leaves 0.
            while (data333.Read())
            {
                string abase = data333[0].ToString();
                if (abase == "2")
                {
                    baseno2 = int.Parse(data333[2].ToString());
                }
                else if (abase == "3")
                {
                    baseno3 = int.Parse(data333[2].ToString());
                }
                else if (abase == "5")
                {
                    baseno5_m = int.Parse(data333[2].ToString());
                }
                else if (abase == "6")
                {
                    baseno6_m = int.Parse(data333[2].ToString());
                }
                else if (abase == "7")
                {
                    baseno7_m = int.Parse(data333[2].ToString());
                }
            }

            data333.Close();
            
            int sumsum_hbhb = 0;

            // The count is an inclusive span: base numbers 200 and 230 give 230 - 200 + 1 = 31
            // days.
            int ilsu_hbhb0 = baseno3 - baseno2 + 1;
            day2[0] = ilsu_hbhb0.ToString();
            sumsum_hbhb += ilsu_hbhb0;

            int ilsu_hbhb1 = baseno6_m - baseno5_m + 1;
            day2[1] = ilsu_hbhb1.ToString();
            sumsum_hbhb += ilsu_hbhb1;

            // A yun value of "1" in inis.ini makes the year 366 days long.
            int total_day = 365;
            if (inicls.IniControl.getIni(".\\inis.ini", "ayear", "yun") == "1") { total_day = 366; }


            // The year-end count runs from base number 7 to the year's end; for example, 365 - 340
            // = 25.
            int ilsu_hbhb2 = total_day - baseno7_m;
            day2[2] = ilsu_hbhb2.ToString();
            sumsum_hbhb += ilsu_hbhb2;



            // When nowinterbanghak returns true, the year-end count is reported as winter,
            // year-end becomes "0", and the accumulated total is reduced by 2.
            if (nowinterbanghak(Conn))
            {
                day2[1] = day2[2];
                day2[2] = "0";
                sumsum_hbhb = sumsum_hbhb - 2;
            }

            // winter_kind is still empty here. bangak[1] and bangak[4] are the two short breaks;
            // each must parse as an integer, and "0" adds nothing.
            string[] bangak = get_dangibanghak_num(Conn, winter_kind);
            day2[3] = bangak[1];
            day2[4] = bangak[4];


            if (bangak[1] != "0")
            {
                sumsum_hbhb += int.Parse(bangak[1]);
            }
            if (bangak[4] != "0")
            {
                sumsum_hbhb += int.Parse(bangak[4]);
            }


            day2[5] = sumsum_hbhb.ToString();

            return new string[][] { day1, day2 };
        }



        /// <summary>
        /// Reads display flags from INI files and forwards them to the overload that opens its own
        /// connection. except_banghakweek is never set here, so it is always passed as false.
        /// </summary>
        public void get_weekilsu_sisu_info(string syear, out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap, out List<string>[][] w_month_week_mmdd_huha, out int[] banghakinfo)
        {
            bool view_banhak = false;
            bool start_2hak1 = false;
            bool except_banghakweek = false;
            bool show_banh = false;

            // If the third character of bangex is "1", view_banhak is enabled. A missing or
            // too-short value throws inside the try and is ignored, leaving the flag false.
            string fff = inicls.IniControl.getIni(".\\printhml.ini", "printform", "bangex");
            try
            {
                if (fff[2].ToString() == "1")
                {
                    view_banhak = true;
                }
            }
            catch
            { //버전에 따른 printhml.ini 파일의 유무에 따른 오류 방지
            }


            if (inicls.IniControl.getIni(".\\sett.ini", "set", "st2week") == "1") {
                start_2hak1 = true;
            }

            // A bangno value of "1" turns on both show_banh and start_2hak1, so start_2hak1 is on
            // even when st2week is not.
            if (inicls.IniControl.getIni(".\\sett.ini", "set", "bangno") == "1") {
                show_banh = true;
                start_2hak1 = true;
            }

            get_weekilsu_sisu_info(syear, except_banghakweek, show_banh, start_2hak1, view_banhak,
                out w_ilsu_sisu, out ilsu_sisu_hap, out w_month_week_mmdd_huha, out banghakinfo);
        }

        
        /// <summary>
        /// Takes syear from the ayear entry under login in usd.ini.
        /// </summary>
        public void get_weekilsu_sisu_info(out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap, out List<string>[][] w_month_week_mmdd_huha, out int[] banghakinfo, OleDbConnection Conn2)
        {
            get_weekilsu_sisu_info( inicls.IniControl.getIni(".\\usd.ini", "login", "ayear"),
                out w_ilsu_sisu, out ilsu_sisu_hap, out w_month_week_mmdd_huha, out banghakinfo, Conn2);
        }


        /// <summary>
        /// Reads the same flags as the connection-less overload but forwards the caller's open
        /// Conn2, so the caller keeps opening and closing it.
        /// </summary>
        public void get_weekilsu_sisu_info(string syear, out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap, out List<string>[][] w_month_week_mmdd_huha, out int[] banghakinfo, OleDbConnection Conn2)
        {
            bool view_banhak = false;
            bool start_2hak1 = false;
            bool except_banghakweek = false;
            bool show_banh = false;

            string fff = inicls.IniControl.getIni(".\\printhml.ini", "printform", "bangex");
            try
            {
                if (fff[2].ToString() == "1")
                {
                    view_banhak = true;
                }
            }
            catch
            { //버전에 따른 printhml.ini 파일의 유무에 따른 오류 방지
            }


            if (inicls.IniControl.getIni(".\\sett.ini", "set", "st2week") == "1")
            {
                start_2hak1 = true;
            }

            if (inicls.IniControl.getIni(".\\sett.ini", "set", "bangno") == "1")
            {
                show_banh = true;
                start_2hak1 = true;
            }

            get_weekilsu_sisu_info(syear, except_banghakweek, show_banh, start_2hak1, view_banhak,
                out w_ilsu_sisu, out ilsu_sisu_hap, out w_month_week_mmdd_huha, out banghakinfo, Conn2);
        }





        /// <summary>
        /// Opens a connection from ConStr2 just for the delegated call and closes it afterwards.
        /// </summary>
        public void get_weekilsu_sisu_info(string syear, bool view_banhak, bool except_banghakweek, bool start_2hak1, bool show_banh, out List<string>[][][] w_ilsu_sisu, out int[][][] ilsu_sisu_hap, out List<string>[][] w_month_week_mmdd_huha, out int[] banghakinfo)
        {
            OleDbConnection Conn2 = new OleDbConnection(ConStr2); Conn2.Open();
            get_weekilsu_sisu_info(syear, view_banhak, except_banghakweek, start_2hak1, show_banh, out w_ilsu_sisu, out ilsu_sisu_hap, out w_month_week_mmdd_huha, out banghakinfo, Conn2);
            Conn2.Close();
        }
    }

}
