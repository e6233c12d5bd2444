/*
 * Exercises the database-backed methods of AuditionBuilderProperty, using random user names and
 * GUID-suffixed titles so tests don't see each other's rows. Helpers create users, projects and
 * auditions, then find their generated ids by searching the lists the library returns. Most tests
 * check that a lookup is empty, perform the write, and then assert the exact rows, often in
 * insertion order. Several tests also pass an empty property object and expect a SqlTypeException
 * or SqlException instead of a saved row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Xunit;

// One test for each job of the library, run through the SQL Server stand-in and db/AuditionBuilder.sql.
public class JobTests
{
    /// <summary>
    /// The name is the role plus the first 12 hex digits of a GUID, for example
    /// "Talent3f2a9c0d41b7". The user name, email and image path all derive from it.
    /// </summary>
    static AuditionBuilderProperty NewUser(string role, bool register = true)
    {
        string name = role + Guid.NewGuid().ToString("N").Substring(0, 12);
        var ap = new AuditionBuilderProperty
        {
            user_name = name, password = "secret", first_name = "First" + name, last_name = "Last", dob = new DateTime(1990, 5, 17),
            gender = "F", email_id = name + "@example.com", ph_no = "555-0100", address = "1 Main Road", country_name = "India",
            state_name = "Maharashtra", city_name = "Mumbai", pincode = "400001", profile_image = "images/" + name + ".png",
            seq_que = "Pet?", seq_ans = "Cat", user_role = role
        };
        // With register false, the object comes back unsaved, which lets a test check the lookups
        // before registration.
        if (!register) return ap;
        // Talents go through RegisterUser and every other role through InsertDirectorsAgents.
        if (role == "Talent") ap.RegisterUser(ap); else ap.InsertDirectorsAgents(ap);
        // user_id is read back from the login row because later calls key on it. Rows[0] throws if
        // the login found nothing.
        ap.user_id = (int)ap.UserLoginData(ap).Rows[0]["user_id"];
        return ap;
    }

    /// <summary>
    /// Turns one column of every row into strings in table order, so assertions can compare against
    /// plain string arrays. Numbers become their text, and DBNull becomes an empty string.
    /// </summary>
    static string[] Column(DataTable table, string column)
    {
        return table.Rows.Cast<DataRow>().Select(row => row[column].ToString()).ToArray();
    }

    static AuditionBuilderProperty NewProject(AuditionBuilderProperty director, string name)
    {
        var project = new AuditionBuilderProperty
        {
            project_name = name, place = "Mumbai", startdate = new DateTime(2027, 1, 10), enddate = new DateTime(2027, 3, 1),
            director_id = director.user_id, project_desc = "A feature film"
        };
        // CreateProject is called on the filled-in object but given an empty one, and the test
        // expects it to fail. This shows the method reads its values from the argument, not from
        // the object it is called on.
        Assert.Throws<SqlTypeException>(() => project.CreateProject(new AuditionBuilderProperty()));
        project.CreateProject(project);
        // The id is taken from the last of the director's projects with this name, which still
        // works if an earlier project shares the name.
        project.project_id = (int)project.GetProjectbydirectorid(director.user_id).Rows.Cast<DataRow>()
            .Last(row => (string)row["project_name"] == name)["project_id"];
        return project;
    }

    static AuditionBuilderProperty NewAudition(AuditionBuilderProperty project, string desc)
    {
        var audition = new AuditionBuilderProperty { audition_desc = desc, project_id = project.project_id };
        audition.CreateAudition(audition);
        // GetAuditionDetails lists every audition. Single fails the test if the description
        // matches zero or several rows, which is why callers add a GUID to it.
        audition.audition_id = (int)audition.GetAuditionDetails().Rows.Cast<DataRow>()
            .Single(row => (string)row["audition_desc"] == desc)["audition_id"];
        return audition;
    }

    [Fact]
    public void RegisterChecksUserNameAndEmailBeforeAndAfter()
    {
        // Built but not saved, so both lookups must come back empty.
        var ap = NewUser("Talent", register: false);
        Assert.Equal(0, ap.CheckUserName(ap).Rows.Count);
        Assert.Equal(0, ap.CheckEmail(ap).Rows.Count);
        // SqlTypeException is the type SqlClient raises for values a SQL type can't hold, such as
        // a DateTime before 1753, which is what an unset date field defaults to.
        Assert.Throws<SqlTypeException>(() => ap.RegisterUser(new AuditionBuilderProperty()));
        ap.RegisterUser(ap);
        // The lookups cross-check each other: the user-name lookup must return the stored email,
        // and the email lookup the stored user name.
        Assert.Equal(ap.email_id, ap.CheckUserName(ap).Rows[0]["email_id"]);
        Assert.Equal(ap.user_name, ap.CheckEmail(ap).Rows[0]["user_name"]);
    }

    [Fact]
    public void LoginNeedsTheRightPassword()
    {
        var ap = NewUser("Talent");
        DataRow row = ap.UserLoginData(ap).Rows[0];
        // The dob must come back as the same DateTime that NewUser stored.
        Assert.Equal(new DateTime(1990, 5, 17), row["dob"]);
        Assert.Equal("Talent", row["user_role"]);
        // Only the password changes, so an empty result shows the login query also filters on it.
        ap.password = "wrong";
        Assert.Equal(0, ap.UserLoginData(ap).Rows.Count);
    }

    [Fact]
    public void UpdateUserChangesOnlyThatProfile()
    {
        var ap = NewUser("Talent");
        var other = NewUser("Talent");
        ap.first_name = "Renamed";
        ap.city_name = "Pune";
        Assert.Throws<SqlTypeException>(() => ap.UpdateUser(new AuditionBuilderProperty()));
        ap.UpdateUser(ap);
        DataRow row = ap.GetUserDatabyUserid(ap.user_id).Rows[0];
        Assert.Equal("Renamed", row["first_name"]);
        Assert.Equal("Pune", row["city_name"]);
        // other was registered with its own first name, which must be unchanged after ap's update.
        Assert.Equal(other.first_name, other.GetUserDatabyUserid(other.user_id).Rows[0]["first_name"]);
    }

    [Fact]
    public void ChangePasswordReplacesTheOldOne()
    {
        var ap = NewUser("Talent");
        // The new password goes in through the same field the login reads. Afterwards, the new
        // password must find the row and the old one must not.
        ap.password = "new secret";
        ap.ChangePasswordUser(ap);
        Assert.Equal(1, ap.UserLoginData(ap).Rows.Count);
        ap.password = "secret";
        Assert.Equal(0, ap.UserLoginData(ap).Rows.Count);
    }

    [Fact]
    public void LocationPickListsFollowTheNamedParent()
    {
        var ap = new AuditionBuilderProperty();
        // The returned names are the superset here, so India and United States only need to be
        // among them.
        Assert.Subset(Column(ap.GetCountries(), "country_name").ToHashSet(), new[] { "India", "United States" }.ToHashSet());
        // States and cities must match exactly and in this order, with nothing else for India or
        // Maharashtra.
        Assert.Equal(new[] { "Gujarat", "Maharashtra" }, Column(ap.GetStateByCountry("India"), "state_name"));
        Assert.Equal(new[] { "Mumbai", "Pune" }, Column(ap.GetCitiesbyState("Maharashtra"), "city_name"));
    }

    [Fact]
    public void MediaListsOnlyTheUsersOwnFiles()
    {
        var ap = NewUser("Talent");
        var other = NewUser("Talent");
        other.video_title = "Other reel";
        other.video_path = "videos/other.mp4";
        // Another user's video is saved first, so the video lists below must filter by user.
        other.UploadVideo(other);
        // The empty object is expected to be rejected by the server as a SqlException, not on the
        // client as a type error.
        Assert.Throws<SqlException>(() => ap.UploadVideo(new AuditionBuilderProperty()));
        // ap is reused on each pass, with its title and path fields overwritten before each
        // upload.
        foreach (string title in new[] { "Showreel", "Monologue" })
        {
            ap.video_title = title;
            ap.video_path = "videos/" + title + ".mp4";
            ap.UploadVideo(ap);
            ap.audio_title = title;
            ap.audio_path = "audios/" + title + ".mp3";
            ap.UploadAudio(ap);
            ap.photo_path = "photos/" + title + ".jpg";
            ap.UploadPhotos(ap);
        }
        // The video and audio lists are read through both overloads, one taking the object and one
        // the bare user_id. Both must return the two rows in upload order.
        Assert.Equal(new[] { "Showreel", "Monologue" }, Column(ap.GetVideobyUserid(ap), "video_title"));
        Assert.Equal(new[] { "videos/Showreel.mp4", "videos/Monologue.mp4" }, Column(ap.GetVideobyUserid(ap.user_id), "video_path"));
        Assert.Equal(new[] { "Showreel", "Monologue" }, Column(ap.GetAudiobyUserid(ap), "audio_title"));
        Assert.Equal(new[] { "audios/Showreel.mp3", "audios/Monologue.mp3" }, Column(ap.GetAudiobyUserid(ap.user_id), "audio_path"));
        Assert.Equal(new[] { "photos/Showreel.jpg", "photos/Monologue.jpg" }, Column(ap.GetPhotosbyUserid(ap), "photo_path"));
    }

    [Fact]
    public void CastingPickLists()
    {
        var ap = new AuditionBuilderProperty();
        Assert.Equal(new[] { "Lead", "Supporting", "Extra" }, Column(ap.GetCastingRole(), "casting_role_name"));
        Assert.Equal(new[] { "Acting", "Music", "Dance" }, Column(ap.GetCastingCategory(), "casting_cat_name"));
        Assert.Equal(new[] { "Singing", "Instrumental" }, Column(ap.GetCastingSubcategorybyCategory("Music"), "casting_subcat_name"));
    }

    [Fact]
    public void DeleteExperienceRemovesOnlyThatOne()
    {
        var ap = NewUser("Talent");
        // Fails before any experience is added, so the later list holds only the two titles from
        // the loop.
        Assert.Throws<SqlException>(() => ap.SubmitExperience(new AuditionBuilderProperty()));
        foreach (string title in new[] { "Hamlet", "Macbeth" })
        {
            ap.heading = "Theatre";
            ap.title = title;
            ap.role = "Lead";
            ap.director_name = "R. Kapoor";
            ap.SubmitExperience(ap);
        }
        DataTable experience = ap.GetTalentExperiencebyid(ap.user_id);
        Assert.Equal(new[] { "Hamlet", "Macbeth" }, Column(experience, "title"));
        // Rows[0] is Hamlet, the first one inserted, so only Macbeth should remain.
        ap.DeleteExperience((int)experience.Rows[0]["exp_id"]);
        Assert.Equal(new[] { "Macbeth" }, Column(ap.GetTalentExperiencebyid(ap.user_id), "title"));
    }

    [Fact]
    public void SkillsListWithCategoryNamesAndDeleteOnlyThatOne()
    {
        var ap = NewUser("Talent");
        foreach (int category in new[] { 1, 2 })
        {
            ap.casting_cat_id = category;
            // The subcategory id is category * 2 - 1: category 1 gives 1 and category 2 gives 3,
            // which the next assertions expect to read as Film and Singing.
            ap.casting_subcat_id = category * 2 - 1;
            ap.experience = "Five years";
            ap.SubmitSkills(ap);
        }
        DataTable skills = ap.GetTalentSkillsbyid(ap.user_id);
        // The skill rows carry category and subcategory names, so names are checked instead of
        // ids.
        Assert.Equal(new[] { "Acting", "Music" }, Column(skills, "casting_cat_name"));
        Assert.Equal(new[] { "Film", "Singing" }, Column(skills, "casting_subcat_name"));
        ap.DeleteSkills((int)skills.Rows[0]["skill_id"]);
        Assert.Equal(new[] { "Singing" }, Column(ap.GetTalentSkillsbyid(ap.user_id), "casting_subcat_name"));
    }

    [Fact]
    public void ProjectsListAllAndByDirector()
    {
        var director = NewUser("Director");
        var other = NewUser("Director");
        // Project names end with the director's user name to keep them unique.
        var first = NewProject(director, "Monsoon " + director.user_name);
        NewProject(director, "Winter " + director.user_name);
        var third = NewProject(other, "Summer " + other.user_name);
        // Only this director's two projects appear, in creation order. The third belongs to other.
        Assert.Equal(new[] { first.project_name, "Winter " + director.user_name },
            Column(director.GetProjectbydirectorid(director.user_id), "project_name"));
        // GetProject lists projects from all directors.
        Assert.Contains(third.project_name, Column(director.GetProject(), "project_name"));
        DataRow row = director.GetProjectData().Rows.Cast<DataRow>().Single(r => (int)r["project_id"] == first.project_id);
        // The project row carries the director's first_name alongside the project's dates.
        Assert.Equal(director.first_name, row["first_name"]);
        Assert.Equal(new DateTime(2027, 3, 1), row["enddate"]);
    }

    [Fact]
    public void AuditionShowsProjectAndApplicationIsChecked()
    {
        var project = NewProject(NewUser("Director"), "Audition project " + Guid.NewGuid());
        var audition = NewAudition(project, "Lead dancer " + Guid.NewGuid());
        // The audition row must carry its project's name, place and start date.
        DataRow row = audition.GetAuditionDetails().Rows.Cast<DataRow>().Single(r => (int)r["audition_id"] == audition.audition_id);
        Assert.Equal(project.project_name, row["project_name"]);
        Assert.Equal("Mumbai", row["place"]);
        Assert.Equal(new DateTime(2027, 1, 10), row["startdate"]);
        var talent = NewUser("Talent");
        talent.audition_id = audition.audition_id;
        // The count is 0 before applying and 1 after, for this talent and audition.
        Assert.Equal(0, talent.CheckApplyAudition(talent).Rows.Count);
        talent.ApplyAudition(talent);
        Assert.Equal(1, talent.CheckApplyAudition(talent).Rows.Count);
    }

    [Fact]
    public void InboxListsMessagesToTheReceiverWithSender()
    {
        var sender = NewUser("Director");
        var receiver = NewUser("Talent");
        // 5000 characters, to check that a long message is stored and read back whole.
        string longMessage = new string('x', 5000);
        // A null message must be rejected by the server.
        Assert.Throws<SqlException>(() => sender.SendMail(sender.user_id, receiver.user_id, null));
        sender.SendMail(sender.user_id, receiver.user_id, "Call back tomorrow");
        sender.SendMail(sender.user_id, receiver.user_id, longMessage);
        DataTable inbox = receiver.GetInboxMsg(receiver.user_id);
        Assert.Equal(new[] { "Call back tomorrow", longMessage }, Column(inbox, "mail_msg"));
        Assert.Equal(sender.first_name, inbox.Rows[0]["first_name"]);
        // Messages are listed by receiver, so the sender's own inbox stays empty.
        Assert.Equal(0, sender.GetInboxMsg(sender.user_id).Rows.Count);
    }

    [Fact]
    public void AgentsAndDirectorsAreListedByRole()
    {
        var agent = NewUser("Agent");
        var director = NewUser("Director");
        Assert.Contains(agent.user_name, Column(agent.GetAgents(), "user_name"));
        // Agents and directors are listed separately by role, so each user appears in only its own
        // list.
        Assert.DoesNotContain(director.user_name, Column(agent.GetAgents(), "user_name"));
        Assert.Contains(director.user_name, Column(agent.GetDirectors(), "user_name"));
        Assert.DoesNotContain(agent.user_name, Column(agent.GetDirectors(), "user_name"));
    }

    /// <summary>
    /// Creates a project with one audition and a talent who applied to it. It then sets the agent's
    /// talent_id, agent_id and project_id fields, which the agent shortlist calls read. The talent
    /// comes back through the out parameter.
    /// </summary>
    static AuditionBuilderProperty Pick(AuditionBuilderProperty agent, AuditionBuilderProperty director, out AuditionBuilderProperty talent)
    {
        var project = NewProject(director, "Shortlist project " + Guid.NewGuid());
        talent = NewUser("Talent");
        talent.audition_id = NewAudition(project, "Hero " + Guid.NewGuid()).audition_id;
        talent.ApplyAudition(talent);
        agent.talent_id = talent.user_id;
        agent.agent_id = agent.user_id;
        agent.project_id = project.project_id;
        return project;
    }

    [Fact]
    public void AgentShortlistsTalentsWhoApplied()
    {
        var agent = NewUser("Agent");
        var project = Pick(agent, NewUser("Director"), out var talent);
        // Column turns values into text, so the expected talent id is converted with ToString too.
        Assert.Equal(new[] { talent.user_id.ToString() }, Column(agent.GetTalentbyProjectid(project.project_id), "talent_id"));
        Assert.Equal(0, agent.CheckSortlistbyAgent(agent).Rows.Count);
        // Shortlisting turns the check from 0 rows into 1 row, and the agent's list then shows the
        // talent's first name.
        agent.SortlistedbyAgent(agent);
        Assert.Equal(1, agent.CheckSortlistbyAgent(agent).Rows.Count);
        Assert.Equal(new[] { talent.first_name }, Column(agent.GetSortlistbyAgent(agent.user_id, project.project_id), "first_name"));
    }

    [Fact]
    public void DirectorShortlistsTalentsAgentsPicked()
    {
        var agent = NewUser("Agent");
        var director = NewUser("Director");
        var project = Pick(agent, director, out var talent);
        agent.SortlistedbyAgent(agent);
        // Single requires exactly one agent pick for this fresh project.
        DataRow picked = director.GetTalentsselectedbyAgent(project.project_id).Rows.Cast<DataRow>().Single();
        Assert.Equal(agent.user_id, picked["agent_id"]);
        // A separate object carries the four ids the director shortlist needs, with talent_id
        // taken from the agent's pick row.
        var pick = new AuditionBuilderProperty
        {
            talent_id = (int)picked["talent_id"], agent_id = agent.user_id, director_id = director.user_id, project_id = project.project_id
        };
        Assert.Equal(0, pick.CheckSortlistbyDirector(pick).Rows.Count);
        pick.SortlistedbyDirector(pick);
        Assert.Equal(1, pick.CheckSortlistbyDirector(pick).Rows.Count);
        // The director's shortlist for this project must then hold only this talent.
        Assert.Equal(new[] { talent.first_name }, Column(pick.GetSortlistbyDirector(director.user_id, project.project_id), "first_name"));
    }
}
