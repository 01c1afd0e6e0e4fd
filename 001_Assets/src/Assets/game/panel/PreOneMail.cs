/*
 * Fills one mail row from its MailData and opens the mail content panel with that data when the
 * row is clicked.
 */
using UnityEngine;

public class PreOneMail : MonoBehaviour {
    MailData data;

    public void init(MailData _data){
        data = _data;

        YoujianInfo yfinfo = YoujianInfo.getItem(data.mail_id);
        // When the mail table has an entry for mail_id, its title, sender, reward, content and
        // type are written into data before data is passed to the content panel; otherwise the row
        // shows what data already holds.
        if(yfinfo != null){
            //在邮件表中找到了相关的邮件数据
            UIUtil.showTxt(transform.Find("txt_title").gameObject,yfinfo.title);
            UIUtil.showTxt(transform.Find("txt_sender").gameObject,yfinfo.sender);
            data.reward = yfinfo.reward;
            data.title = yfinfo.title;
            data.content = yfinfo.content;
            data.sender = yfinfo.sender;
            data.mail_type = yfinfo.mail_type;
        }else{
            UIUtil.showTxt(transform.Find("txt_title").gameObject,data.title);
            UIUtil.showTxt(transform.Find("txt_sender").gameObject,data.sender);
        }

        UIUtil.showTxt(transform.Find("txt_time").gameObject,TimeManager.format_miao1970_to_ymd(data.mail_time));


        UIEventListener.Get(gameObject).onClick = click_mail;
        // The mail_id threshold is checked before the read flag, so such mail gets icon 3 whatever
        // its is_open value. Otherwise is_open 1 gives icon 2 and any other value gives icon 1.
        if(data.mail_id > 10000000){
            UIUtil.load_icon(transform.Find("icon").gameObject,"resource_svn/res/other/mail/3");
        }else if(data.is_open == 1){
            UIUtil.load_icon(transform.Find("icon").gameObject,"resource_svn/res/other/mail/2");
        }else{
            UIUtil.load_icon(transform.Find("icon").gameObject,"resource_svn/res/other/mail/1");
        }
    }


    void click_mail(GameObject btn){
        GameObject go = ModuleManager.loadModule("panel/Panel_mail_content");
        PanelMailContent pmc = go.GetComponent("PanelMailContent") as PanelMailContent;
        pmc.init(data);
    }

    
}
