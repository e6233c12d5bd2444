/*
 * Carries the values the data methods read, as a flat set of settable properties grouped for
 * accounts, places, media, casting, projects, auditions, profile entries, shortlists and messages.
 * It derives from AuditionBuilderDataservices, so creating one also builds a SqlConnection from
 * the conn entry and throws if that entry is missing. Unset ints stay 0 and unset strings stay
 * null, and those values reach the procedures unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Passed as AP to the data methods, each of which reads only the properties its procedure needs;
/// the rest can stay unset.
/// </summary>
public class AuditionBuilderProperty : AuditionBuilderDataservices
{
    public int user_id { get; set; }
    public string user_name { get; set; }
    public string password { get; set; }
    public string first_name { get; set; }
    public string last_name { get; set; }
    public DateTime dob { get; set; }
    public string gender { get; set; }
    public string email_id { get; set; }
    public string ph_no { get; set; }
    public string address { get; set; }
    public string pincode { get; set; }
    public string profile_image { get; set; }
    public string seq_que { get; set; }
    public string seq_ans { get; set; }
    public string user_role { get; set; }

    public int country_id { get; set; }
    public string country_name { get; set; }
    public int state_id { get; set; }
    public string state_name { get; set; }
    public int city_id { get; set; }
    public string city_name { get; set; }

    public int video_id { get; set; }
    public string video_title { get; set; }
    public string video_path { get; set; }

    public int audio_id { get; set; }
    public string audio_title { get; set; }
    public string audio_path { get; set; }

    public int photo_id { get; set; }
    public string photo_path { get; set; }

    public int casting_role_id { get; set; }
    public string casting_role_name { get; set; }
    public int casting_cat_id { get; set; }
    public string casting_cat_name { get; set; }
    public int casting_subcat_id { get; set; }
    public string casting_subcat_name { get; set; }

    public int project_id { get; set; }
    public string project_name { get; set; }
    public string place { get; set; }
    public DateTime startdate { get; set; }
    public DateTime enddate { get; set; }
    public int director_id { get; set; }
    public string project_desc { get; set; }

    public int apply_id { get; set; }

    public int audition_id { get; set; }
    public string audition_desc { get; set; }

    /// <summary>
    /// exp_id and skill_id are not read by the delete methods, which take the id as an int
    /// argument.
    /// </summary>
    public int exp_id { get; set; }
    public string heading { get; set; }
    public string title { get; set; }
    public string role { get; set; }
    public string director_name { get; set; }

    public int skill_id { get; set; }
    public string experience { get; set; }


    public int sortlistby_agent_id { get; set; }
    public string a_msg { get; set; }

    public int sortlistby_director_id { get; set; }
    public string d_msg { get; set; }

    /// <summary>
    /// talent_id is separate from user_id and is read only by the shortlist methods.
    /// </summary>
    public int agent_id { get; set; }
    public int talent_id { get; set; }


    /// <summary>
    /// SendMail takes its ids and text as arguments, so it reads none of these message fields.
    /// </summary>
    public int mail_id { get; set; }
    public int sender_id { get; set; }
    public int receiver_id { get; set; }
    public string mail_msg { get; set; }
    public DateTime send_date { get; set; }

}
