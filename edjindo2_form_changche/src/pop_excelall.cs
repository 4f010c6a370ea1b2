namespace dravalio.schoolmaster.edjindo2_form_changche
{
    /// <summary>
    /// 창체 진도표 엑셀 저장: 003의 전과목 엑셀 저장 대화상자와 같고, 저장은 Owner 창체 진도표 폼의 save_excel_popup이다.
    /// </summary>
    public class pop_excelall : edjindo2_form.pop_excelall
    {
        public pop_excelall(string ayear) : base(ayear) { }

        protected override void save_excel(bool yungyuk)
        {
            ((edjindo2_form2.edjindo)Owner).save_excel_popup(yungyuk);
        }
    }
}
