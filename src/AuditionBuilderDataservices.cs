/*
 * Gives the program one method for each SQL Server stored procedure it uses, covering accounts,
 * place lookups, uploaded media, experience and skill entries, projects, auditions, shortlists and
 * messages. Each method builds a fresh SqlCommand on the one connection the instance owns. It
 * copies plain arguments or fields of an AuditionBuilderProperty into named parameters, then
 * either executes the command or fills a new DataTable with its result. Write methods open and
 * close the connection themselves, while read methods leave that to SqlDataAdapter.Fill. The
 * connection is therefore closed between calls, and the methods can be called in any order.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;

/// <summary>
/// Holds one SqlConnection per instance. AuditionBuilderProperty derives from this class, so every
/// property object also carries its own connection and can call these methods, on itself or on
/// another property object.
/// </summary>
public class AuditionBuilderDataservices
{
    /// <summary>
    /// Built from the connection string entry named conn when the instance is constructed; if no
    /// such entry exists, the indexer returns null and construction throws. The connection is only
    /// open during a call.
    /// </summary>
    SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["conn"].ConnectionString);
    /// <summary>
    /// Scratch slots that every method overwrites. A table already returned to a caller is not
    /// changed by later calls, because each call creates a new DataTable rather than clearing the
    /// old one.
    /// </summary>
    SqlDataAdapter da;
    SqlCommand cmd;
    DataTable dt;

    /// <summary>
    /// Nothing to set up here, since the field initializer above creates the connection.
    /// </summary>
    public AuditionBuilderDataservices()
    {
    }

    /// <summary>
    /// Inserts a new account from the profile fields of AP. A string property left null gives a
    /// parameter whose Value is null, which SqlClient does not send, so the procedure must then
    /// have a default for it. A dob left at the default DateTime value lies below the range of SQL
    /// Server's datetime type and makes the call fail.
    /// </summary>
    public void RegisterUser(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("RegisterUser", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_name", AP.user_name);
        cmd.Parameters.AddWithValue("@password", AP.password);
        cmd.Parameters.AddWithValue("@first_name", AP.first_name);
        cmd.Parameters.AddWithValue("@last_name", AP.last_name);
        cmd.Parameters.AddWithValue("@dob", AP.dob);
        cmd.Parameters.AddWithValue("@gender", AP.gender);
        cmd.Parameters.AddWithValue("@email_id", AP.email_id);
        cmd.Parameters.AddWithValue("@ph_no", AP.ph_no);
        cmd.Parameters.AddWithValue("@address", AP.address);
        cmd.Parameters.AddWithValue("@country_name", AP.country_name);
        cmd.Parameters.AddWithValue("@state_name", AP.state_name);
        cmd.Parameters.AddWithValue("@city_name", AP.city_name);
        cmd.Parameters.AddWithValue("@pincode", AP.pincode);
        cmd.Parameters.AddWithValue("@profile_image", AP.profile_image);
        cmd.Parameters.AddWithValue("@seq_que", AP.seq_que);
        cmd.Parameters.AddWithValue("@seq_ans", AP.seq_ans);
        cmd.Parameters.AddWithValue("@user_role", AP.user_role);
        // The registration time comes from the web server's local clock at the moment of the call,
        // not from any property of AP.
        cmd.Parameters.AddWithValue("@reg_date", DateTime.Now);

        // If Open throws, the exception leaves before the try. Once Open succeeds, finally closes
        // the connection even when ExecuteNonQuery throws, and the exception still reaches the
        // caller. Every void method below follows this same pattern.
        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Passes the user name and password exactly as AP holds them and returns the rows the
    /// procedure selects. A match that fails gives an empty table, not an exception, so the result
    /// has to be judged by its row count.
    /// </summary>
    public DataTable UserLoginData(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("UserLoginData", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@UName", AP.user_name);
        cmd.Parameters.AddWithValue("@Password", AP.password);

        // Fill opens the closed connection itself and closes it again when done. That is why no
        // method returning a DataTable calls Open or Close.
        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Only AP.email_id is read, so AP can otherwise be an empty object.
    /// </summary>
    public DataTable CheckEmail(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CheckEmail", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@Email", AP.email_id);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes the user id as a plain int instead of reading it from an AuditionBuilderProperty.
    /// </summary>
    public DataTable GetUserDatabyUserid(int userid)
    {
        cmd = new SqlCommand("GetUserDatabyUserid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_id", userid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public void UpdateUser(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("UpdateUser", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@first_name", AP.first_name);
        cmd.Parameters.AddWithValue("@last_name", AP.last_name);
        cmd.Parameters.AddWithValue("@dob", AP.dob);
        cmd.Parameters.AddWithValue("@gender", AP.gender);
        cmd.Parameters.AddWithValue("@email_id", AP.email_id);
        cmd.Parameters.AddWithValue("@ph_no", AP.ph_no);
        cmd.Parameters.AddWithValue("@address", AP.address);
        cmd.Parameters.AddWithValue("@country_name", AP.country_name);
        cmd.Parameters.AddWithValue("@state_name", AP.state_name);
        cmd.Parameters.AddWithValue("@city_name", AP.city_name);
        cmd.Parameters.AddWithValue("@pincode", AP.pincode);
        cmd.Parameters.AddWithValue("@profile_image", AP.profile_image);
        // With user_id left unset, the procedure receives 0 as the account id.
        cmd.Parameters.AddWithValue("@uid", AP.user_id);
        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Returns every row the procedure selects. The procedure is named GetCountry, which differs
    /// from the method name.
    /// </summary>
    public DataTable GetCountries()
    {
        cmd = new SqlCommand("GetCountry", con);
        cmd.CommandType = CommandType.StoredProcedure;

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Filters by the country's name text rather than an id, just as GetCitiesbyState takes a state
    /// name. This matches the country_name and state_name text that RegisterUser and UpdateUser
    /// send.
    /// </summary>
    public DataTable GetStateByCountry(string Countryname)
    {
        cmd = new SqlCommand("GetStateByCountry", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@CName", Countryname);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// A null SName gives a parameter with a null Value, which is not sent, as described for
    /// RegisterUser.
    /// </summary>
    public DataTable GetCitiesbyState(string SName)
    {
        cmd = new SqlCommand("GetCitiesbyState", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@SName", SName);
        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Records a video by title, owner id and path. Only the path string goes to the database; this
    /// method does not handle the file itself.
    /// </summary>
    public void UploadVideo(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("UploadVideo", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@video_title", AP.video_title);
        cmd.Parameters.AddWithValue("@user_id", AP.user_id);
        cmd.Parameters.AddWithValue("@video_path", AP.video_path);
       

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Same shape as UploadVideo, but for audio: title, AP.user_id and path.
    /// </summary>
    public void UploadAudio(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("UploadAudio", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@audio_title", AP.audio_title);
        cmd.Parameters.AddWithValue("@user_id", AP.user_id);
        cmd.Parameters.AddWithValue("@audio_path", AP.audio_path);


        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    public void UploadPhotos(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("UploadPhotos", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.user_id);
        cmd.Parameters.AddWithValue("@photo_path", AP.photo_path);


        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    public DataTable GetPhotosbyUserid(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("GetPhotosbyUserid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.user_id);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public DataTable GetVideobyUserid(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("GetVideobyUserid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_id", AP.user_id);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Same as GetVideobyUserid, but for audio, with the id taken from AP.user_id.
    /// </summary>
    public DataTable GetAudiobyUserid(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("GetAudiobyUserid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_id", AP.user_id);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes no parameters and returns every row the procedure selects.
    /// </summary>
    public DataTable GetCastingRole()
    {
        cmd = new SqlCommand("GetCastingRole", con);
        cmd.CommandType = CommandType.StoredProcedure;
        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes no parameters. GetCastingSubcategorybyCategory filters by category name, not by id.
    /// </summary>
    public DataTable GetCastingCategory()
    {
        cmd = new SqlCommand("GetCastingCategory", con);
        cmd.CommandType = CommandType.StoredProcedure;
        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Filters by category name text, whereas SubmitSkills stores the numeric casting_cat_id and
    /// casting_subcat_id.
    /// </summary>
    public DataTable GetCastingSubcategorybyCategory(string catname)
    {
        cmd = new SqlCommand("GetCastingSubcategorybyCategory", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@CatName", catname);
        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes the id directly; uses the same procedure and parameter as the AP overload above.
    /// </summary>
    public DataTable GetVideobyUserid(int userid)
    {
        cmd = new SqlCommand("GetVideobyUserid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_id", userid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes the id directly, like the video overload above.
    /// </summary>
    public DataTable GetAudiobyUserid(int userid)
    {
        cmd = new SqlCommand("GetAudiobyUserid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_id", userid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Stores one experience entry for talent AP.user_id. video_id and audio_id are ints, so when
    /// no media was chosen they reach the procedure as 0, not as NULL.
    /// </summary>
    public void SubmitExperience(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("SubmitExperience", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.user_id);
        cmd.Parameters.AddWithValue("@heading", AP.heading);
        cmd.Parameters.AddWithValue("@title", AP.title);
        cmd.Parameters.AddWithValue("@role", AP.role);
        cmd.Parameters.AddWithValue("@director_name", AP.director_name);
        cmd.Parameters.AddWithValue("@video_id", AP.video_id);
        cmd.Parameters.AddWithValue("@audio_id", AP.audio_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Stores one skill entry keyed by category and subcategory ids. As in SubmitExperience, unset
    /// video and audio ids are sent as 0.
    /// </summary>
    public void SubmitSkills(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("SubmitSkills", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.user_id);
        cmd.Parameters.AddWithValue("@casting_cat_id", AP.casting_cat_id);
        cmd.Parameters.AddWithValue("@casting_subcat_id", AP.casting_subcat_id);
        cmd.Parameters.AddWithValue("@experience", AP.experience);
        cmd.Parameters.AddWithValue("@video_id", AP.video_id);
        cmd.Parameters.AddWithValue("@audio_id", AP.audio_id);


        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    public DataTable GetTalentExperiencebyid(int userid)
    {
        cmd = new SqlCommand("GetTalentExperiencebyid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", userid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

     public DataTable GetTalentSkillsbyid(int userid)
     {
         cmd = new SqlCommand("GetTalentSkillsbyid", con);
         cmd.CommandType = CommandType.StoredProcedure;
         cmd.Parameters.AddWithValue("@talent_id", userid);

         da = new SqlDataAdapter(cmd);
         dt = new DataTable();
         da.Fill(dt);
         return dt;
     }

    /// <summary>
    /// Removes one experience entry by its own id, not by talent id. ExecuteNonQuery's affected-row
    /// count is discarded, so an id that matches no row returns normally.
    /// </summary>
    public void DeleteExperience(int exp_id)
    {
        cmd = new SqlCommand("DeleteExperience", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@exp_id", exp_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Removes one skill entry by skill id; as in DeleteExperience, the affected-row count is
    /// discarded.
    /// </summary>
    public void DeleteSkills(int skill_id)
    {
        cmd = new SqlCommand("DeleteSkills", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@skill_id", skill_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Passes no filter and returns every row the procedure selects.
    /// </summary>
    public DataTable GetAuditionDetails()
    {
        cmd = new SqlCommand("GetAuditionDetails", con);
        cmd.CommandType = CommandType.StoredProcedure;

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Sends the same audition and talent pair as ApplyAudition, with the talent id taken from
    /// AP.user_id. It is a separate query, and ApplyAudition does not call it.
    /// </summary>
    public DataTable CheckApplyAudition(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CheckApplyAudition", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@audition_id", AP.audition_id);
        cmd.Parameters.AddWithValue("@talent_id", AP.user_id);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;

    }

    /// <summary>
    /// Sends the audition id and AP.user_id as the talent id, without first checking for an earlier
    /// row for that pair.
    /// </summary>
    public void ApplyAudition(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("ApplyAudition", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@audition_id", AP.audition_id);
        cmd.Parameters.AddWithValue("@talent_id", AP.user_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    public DataTable GetInboxMsg(int userid)
    {
        cmd = new SqlCommand("GetInboxMsg", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@rid", userid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Sends exactly the same parameters as RegisterUser, including the caller-set user_role and a
    /// reg_date from the local clock, but to a different procedure.
    /// </summary>
    public void InsertDirectorsAgents(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("InsertDirectorsAgents", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@user_name", AP.user_name);
        cmd.Parameters.AddWithValue("@password", AP.password);
        cmd.Parameters.AddWithValue("@first_name", AP.first_name);
        cmd.Parameters.AddWithValue("@last_name", AP.last_name);
        cmd.Parameters.AddWithValue("@dob", AP.dob);
        cmd.Parameters.AddWithValue("@gender", AP.gender);
        cmd.Parameters.AddWithValue("@email_id", AP.email_id);
        cmd.Parameters.AddWithValue("@ph_no", AP.ph_no);
        cmd.Parameters.AddWithValue("@address", AP.address);
        cmd.Parameters.AddWithValue("@country_name", AP.country_name);
        cmd.Parameters.AddWithValue("@state_name", AP.state_name);
        cmd.Parameters.AddWithValue("@city_name", AP.city_name);
        cmd.Parameters.AddWithValue("@pincode", AP.pincode);
        cmd.Parameters.AddWithValue("@profile_image", AP.profile_image);
        cmd.Parameters.AddWithValue("@seq_que", AP.seq_que);
        cmd.Parameters.AddWithValue("@seq_ans", AP.seq_ans);
        cmd.Parameters.AddWithValue("@user_role", AP.user_role);
        cmd.Parameters.AddWithValue("@reg_date", DateTime.Now);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Takes no parameters and returns every row the procedure selects.
    /// </summary>
    public DataTable GetAgents()
    {
        cmd = new SqlCommand("GetAgents", con);
        cmd.CommandType = CommandType.StoredProcedure;

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public DataTable GetDirectors()
    {
        cmd = new SqlCommand("GetDirectors", con);
        cmd.CommandType = CommandType.StoredProcedure;

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes no parameters. GetProjectData below runs a different procedure.
    /// </summary>
    public DataTable GetProject()
    {
        cmd = new SqlCommand("GetProject", con);
        cmd.CommandType = CommandType.StoredProcedure;

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public DataTable GetProjectbydirectorid(int userid)
    {
        cmd = new SqlCommand("GetProjectbydirectorid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@dirid", userid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Returns rows for one project id; GetTalentsselectedbyAgent sends the same project id under
    /// the same parameter name.
    /// </summary>
    public DataTable GetTalentbyProjectid(int projectid)
    {
        cmd = new SqlCommand("GetTalentbyProjectid", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@project_id", projectid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public DataTable GetTalentsselectedbyAgent(int projectid)
    {
        cmd = new SqlCommand("GetTalentsselectedbyAgent", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@project_id", projectid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public void SendMail(int sid, int rid, string msg)
    {
        cmd = new SqlCommand("SendMail", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@sender_id", sid);
        cmd.Parameters.AddWithValue("@receiver_id", rid);
        cmd.Parameters.AddWithValue("@mail_msg", msg);
        cmd.Parameters.AddWithValue("@send_date", DateTime.Now);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Unlike the talent methods above, this reads AP.talent_id rather than AP.user_id. The caller
    /// must therefore set talent_id, agent_id and project_id, and any left unset goes as 0.
    /// </summary>
    public void SortlistedbyAgent(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("SortlistedbyAgent", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.talent_id);
        cmd.Parameters.AddWithValue("@agent_id", AP.agent_id);
        cmd.Parameters.AddWithValue("@project_id", AP.project_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Sends the same three ids as SortlistedbyAgent plus AP.director_id, so a director's entry
    /// also names an agent.
    /// </summary>
    public void SortlistedbyDirector(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("SortlistedbyDirector", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.talent_id);
        cmd.Parameters.AddWithValue("@agent_id", AP.agent_id);
        cmd.Parameters.AddWithValue("@director_id", AP.director_id);
        cmd.Parameters.AddWithValue("@project_id", AP.project_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// Sends the same talent, agent and project ids as SortlistedbyAgent, so the rows concern that
    /// exact combination.
    /// </summary>
    public DataTable CheckSortlistbyAgent(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CheckSortlistbyAgent", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.talent_id);
        cmd.Parameters.AddWithValue("@agent_id", AP.agent_id);
        cmd.Parameters.AddWithValue("@project_id", AP.project_id);


        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Counterpart of the agent check that sends four ids, matching SortlistedbyDirector's
    /// parameters.
    /// </summary>
    public DataTable CheckSortlistbyDirector(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CheckSortlistbyDirector", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@talent_id", AP.talent_id);
        cmd.Parameters.AddWithValue("@agent_id", AP.agent_id);
        cmd.Parameters.AddWithValue("@director_id", AP.director_id);
        cmd.Parameters.AddWithValue("@project_id", AP.project_id);


        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes the agent and project ids as plain ints rather than from an AP object.
    /// </summary>
    public DataTable GetSortlistbyAgent(int agentid, int projectid)
    {
        cmd = new SqlCommand("GetSortlistbyAgent", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@agent_id", agentid);
        cmd.Parameters.AddWithValue("@project_id", projectid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    public DataTable GetSortlistbyDirector(int dirid, int projectid)
    {
        cmd = new SqlCommand("GetSortlistbyDirector", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@dirid", dirid);
        cmd.Parameters.AddWithValue("@project_id", projectid);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Takes no parameters and runs GetProjectData, a different procedure from GetProject.
    /// </summary>
    public DataTable GetProjectData()
    {
        cmd = new SqlCommand("GetProjectData", con);
        cmd.CommandType = CommandType.StoredProcedure;

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Adds an audition under AP.project_id; if the caller did not set the id, 0 is sent.
    /// </summary>
    public void CreateAudition(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CreateAudition", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@audition_desc", AP.audition_desc);
        cmd.Parameters.AddWithValue("@project_id", AP.project_id);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    /// <summary>
    /// AP.user_name picks the account and AP.password carries the new value; these are the only two
    /// parameters.
    /// </summary>
    public void ChangePasswordUser(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("ChangePasswordUser", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@UName", AP.user_name);
        cmd.Parameters.AddWithValue("@Password", AP.password);
        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }

    public DataTable CheckUserName(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CheckUserName", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@username", AP.user_name);

        da = new SqlDataAdapter(cmd);
        dt = new DataTable();
        da.Fill(dt);
        return dt;
    }

    /// <summary>
    /// Both dates come from DateTime properties. An unset startdate or enddate is therefore the
    /// default DateTime value and fails in the same way as an unset dob in RegisterUser.
    /// </summary>
    public void CreateProject(AuditionBuilderProperty AP)
    {
        cmd = new SqlCommand("CreateProject", con);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddWithValue("@project_name", AP.project_name);
        cmd.Parameters.AddWithValue("@place", AP.place);
        cmd.Parameters.AddWithValue("@startdate", AP.startdate);
        cmd.Parameters.AddWithValue("@enddate", AP.enddate);
        cmd.Parameters.AddWithValue("@director_id", AP.director_id);
        cmd.Parameters.AddWithValue("@project_desc", AP.project_desc);

        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }
}
