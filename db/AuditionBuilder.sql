-- The AuditionBuilder database: tables, lookup rows and the stored procedures the library calls.
-- Run on SQL Server with: sqlcmd -i db/AuditionBuilder.sql (after creating the database AuditionBuilder).
CREATE TABLE users (user_id INT IDENTITY(1,1) PRIMARY KEY, user_name NVARCHAR(50), password NVARCHAR(50),
  first_name NVARCHAR(50), last_name NVARCHAR(50), dob DATETIME, gender NVARCHAR(10), email_id NVARCHAR(100),
  ph_no NVARCHAR(20), address NVARCHAR(200), country_name NVARCHAR(50), state_name NVARCHAR(50),
  city_name NVARCHAR(50), pincode NVARCHAR(10), profile_image NVARCHAR(200), seq_que NVARCHAR(200),
  seq_ans NVARCHAR(200), user_role NVARCHAR(20), reg_date DATETIME);
CREATE TABLE countries (country_id INT IDENTITY(1,1) PRIMARY KEY, country_name NVARCHAR(50));
CREATE TABLE states (state_id INT IDENTITY(1,1) PRIMARY KEY, state_name NVARCHAR(50), country_id INT);
CREATE TABLE cities (city_id INT IDENTITY(1,1) PRIMARY KEY, city_name NVARCHAR(50), state_id INT);
CREATE TABLE videos (video_id INT IDENTITY(1,1) PRIMARY KEY, video_title NVARCHAR(100), video_path NVARCHAR(200), user_id INT);
CREATE TABLE audios (audio_id INT IDENTITY(1,1) PRIMARY KEY, audio_title NVARCHAR(100), audio_path NVARCHAR(200), user_id INT);
CREATE TABLE photos (photo_id INT IDENTITY(1,1) PRIMARY KEY, photo_path NVARCHAR(200), talent_id INT);
CREATE TABLE casting_roles (casting_role_id INT IDENTITY(1,1) PRIMARY KEY, casting_role_name NVARCHAR(50));
CREATE TABLE casting_categories (casting_cat_id INT IDENTITY(1,1) PRIMARY KEY, casting_cat_name NVARCHAR(50));
CREATE TABLE casting_subcategories (casting_subcat_id INT IDENTITY(1,1) PRIMARY KEY,
  casting_subcat_name NVARCHAR(50), casting_cat_id INT);
CREATE TABLE experiences (exp_id INT IDENTITY(1,1) PRIMARY KEY, talent_id INT, heading NVARCHAR(100),
  title NVARCHAR(100), role NVARCHAR(100), director_name NVARCHAR(100), video_id INT, audio_id INT);
CREATE TABLE skills (skill_id INT IDENTITY(1,1) PRIMARY KEY, talent_id INT, casting_cat_id INT,
  casting_subcat_id INT, experience NVARCHAR(MAX), video_id INT, audio_id INT);
CREATE TABLE projects (project_id INT IDENTITY(1,1) PRIMARY KEY, project_name NVARCHAR(100), place NVARCHAR(100),
  startdate DATETIME, enddate DATETIME, director_id INT, project_desc NVARCHAR(MAX));
CREATE TABLE auditions (audition_id INT IDENTITY(1,1) PRIMARY KEY, audition_desc NVARCHAR(MAX), project_id INT);
CREATE TABLE applications (apply_id INT IDENTITY(1,1) PRIMARY KEY, audition_id INT, talent_id INT);
CREATE TABLE agent_shortlists (sortlistby_agent_id INT IDENTITY(1,1) PRIMARY KEY, talent_id INT, agent_id INT,
  project_id INT);
CREATE TABLE director_shortlists (sortlistby_director_id INT IDENTITY(1,1) PRIMARY KEY, talent_id INT,
  agent_id INT, director_id INT, project_id INT);
CREATE TABLE mails (mail_id INT IDENTITY(1,1) PRIMARY KEY, sender_id INT, receiver_id INT, mail_msg NVARCHAR(MAX),
  send_date DATETIME);
INSERT INTO countries (country_name) VALUES ('India'), ('United States');
INSERT INTO states (state_name, country_id) VALUES ('Maharashtra', 1), ('Gujarat', 1), ('California', 2), ('New York', 2);
INSERT INTO cities (city_name, state_id) VALUES ('Mumbai', 1), ('Pune', 1), ('Ahmedabad', 2), ('Los Angeles', 3),
  ('San Francisco', 3), ('New York City', 4);
INSERT INTO casting_roles (casting_role_name) VALUES ('Lead'), ('Supporting'), ('Extra');
INSERT INTO casting_categories (casting_cat_name) VALUES ('Acting'), ('Music'), ('Dance');
INSERT INTO casting_subcategories (casting_subcat_name, casting_cat_id) VALUES ('Film', 1), ('Theatre', 1),
  ('Singing', 2), ('Instrumental', 2), ('Classical', 3), ('Hip hop', 3);
GO
CREATE PROCEDURE RegisterUser @user_name NVARCHAR(50), @password NVARCHAR(50), @first_name NVARCHAR(50),
  @last_name NVARCHAR(50), @dob DATETIME, @gender NVARCHAR(10), @email_id NVARCHAR(100), @ph_no NVARCHAR(20),
  @address NVARCHAR(200), @country_name NVARCHAR(50), @state_name NVARCHAR(50), @city_name NVARCHAR(50),
  @pincode NVARCHAR(10), @profile_image NVARCHAR(200), @seq_que NVARCHAR(200), @seq_ans NVARCHAR(200),
  @user_role NVARCHAR(20), @reg_date DATETIME
AS
INSERT INTO users (user_name, password, first_name, last_name, dob, gender, email_id, ph_no, address, country_name,
  state_name, city_name, pincode, profile_image, seq_que, seq_ans, user_role, reg_date)
VALUES (@user_name, @password, @first_name, @last_name, @dob, @gender, @email_id, @ph_no, @address, @country_name,
  @state_name, @city_name, @pincode, @profile_image, @seq_que, @seq_ans, @user_role, @reg_date)
GO
CREATE PROCEDURE InsertDirectorsAgents @user_name NVARCHAR(50), @password NVARCHAR(50), @first_name NVARCHAR(50),
  @last_name NVARCHAR(50), @dob DATETIME, @gender NVARCHAR(10), @email_id NVARCHAR(100), @ph_no NVARCHAR(20),
  @address NVARCHAR(200), @country_name NVARCHAR(50), @state_name NVARCHAR(50), @city_name NVARCHAR(50),
  @pincode NVARCHAR(10), @profile_image NVARCHAR(200), @seq_que NVARCHAR(200), @seq_ans NVARCHAR(200),
  @user_role NVARCHAR(20), @reg_date DATETIME
AS
INSERT INTO users (user_name, password, first_name, last_name, dob, gender, email_id, ph_no, address, country_name,
  state_name, city_name, pincode, profile_image, seq_que, seq_ans, user_role, reg_date)
VALUES (@user_name, @password, @first_name, @last_name, @dob, @gender, @email_id, @ph_no, @address, @country_name,
  @state_name, @city_name, @pincode, @profile_image, @seq_que, @seq_ans, @user_role, @reg_date)
GO
CREATE PROCEDURE CheckUserName @username NVARCHAR(50) AS
SELECT * FROM users WHERE user_name = @username
GO
CREATE PROCEDURE CheckEmail @Email NVARCHAR(100) AS
SELECT * FROM users WHERE email_id = @Email
GO
CREATE PROCEDURE UserLoginData @UName NVARCHAR(50), @Password NVARCHAR(50) AS
SELECT * FROM users WHERE user_name = @UName AND password = @Password
GO
CREATE PROCEDURE GetUserDatabyUserid @user_id INT AS
SELECT * FROM users WHERE user_id = @user_id
GO
CREATE PROCEDURE UpdateUser @first_name NVARCHAR(50), @last_name NVARCHAR(50), @dob DATETIME, @gender NVARCHAR(10),
  @email_id NVARCHAR(100), @ph_no NVARCHAR(20), @address NVARCHAR(200), @country_name NVARCHAR(50),
  @state_name NVARCHAR(50), @city_name NVARCHAR(50), @pincode NVARCHAR(10), @profile_image NVARCHAR(200), @uid INT
AS
UPDATE users SET first_name = @first_name, last_name = @last_name, dob = @dob, gender = @gender,
  email_id = @email_id, ph_no = @ph_no, address = @address, country_name = @country_name, state_name = @state_name,
  city_name = @city_name, pincode = @pincode, profile_image = @profile_image
WHERE user_id = @uid
GO
CREATE PROCEDURE ChangePasswordUser @UName NVARCHAR(50), @Password NVARCHAR(50) AS
UPDATE users SET password = @Password WHERE user_name = @UName
GO
CREATE PROCEDURE GetCountry AS
SELECT country_id, country_name FROM countries ORDER BY country_name
GO
CREATE PROCEDURE GetStateByCountry @CName NVARCHAR(50) AS
SELECT s.state_id, s.state_name FROM states s JOIN countries c ON c.country_id = s.country_id
WHERE c.country_name = @CName ORDER BY s.state_name
GO
CREATE PROCEDURE GetCitiesbyState @SName NVARCHAR(50) AS
SELECT c.city_id, c.city_name FROM cities c JOIN states s ON s.state_id = c.state_id
WHERE s.state_name = @SName ORDER BY c.city_name
GO
CREATE PROCEDURE UploadVideo @video_title NVARCHAR(100), @user_id INT, @video_path NVARCHAR(200) AS
INSERT INTO videos (video_title, user_id, video_path) VALUES (@video_title, @user_id, @video_path)
GO
CREATE PROCEDURE UploadAudio @audio_title NVARCHAR(100), @user_id INT, @audio_path NVARCHAR(200) AS
INSERT INTO audios (audio_title, user_id, audio_path) VALUES (@audio_title, @user_id, @audio_path)
GO
CREATE PROCEDURE UploadPhotos @talent_id INT, @photo_path NVARCHAR(200) AS
INSERT INTO photos (talent_id, photo_path) VALUES (@talent_id, @photo_path)
GO
CREATE PROCEDURE GetVideobyUserid @user_id INT AS
SELECT * FROM videos WHERE user_id = @user_id
GO
CREATE PROCEDURE GetAudiobyUserid @user_id INT AS
SELECT * FROM audios WHERE user_id = @user_id
GO
CREATE PROCEDURE GetPhotosbyUserid @talent_id INT AS
SELECT * FROM photos WHERE talent_id = @talent_id
GO
CREATE PROCEDURE GetCastingRole AS
SELECT casting_role_id, casting_role_name FROM casting_roles
GO
CREATE PROCEDURE GetCastingCategory AS
SELECT casting_cat_id, casting_cat_name FROM casting_categories
GO
CREATE PROCEDURE GetCastingSubcategorybyCategory @CatName NVARCHAR(50) AS
SELECT s.casting_subcat_id, s.casting_subcat_name FROM casting_subcategories s
JOIN casting_categories c ON c.casting_cat_id = s.casting_cat_id WHERE c.casting_cat_name = @CatName
GO
CREATE PROCEDURE SubmitExperience @talent_id INT, @heading NVARCHAR(100), @title NVARCHAR(100), @role NVARCHAR(100),
  @director_name NVARCHAR(100), @video_id INT, @audio_id INT
AS
INSERT INTO experiences (talent_id, heading, title, role, director_name, video_id, audio_id)
VALUES (@talent_id, @heading, @title, @role, @director_name, @video_id, @audio_id)
GO
CREATE PROCEDURE GetTalentExperiencebyid @talent_id INT AS
SELECT * FROM experiences WHERE talent_id = @talent_id
GO
CREATE PROCEDURE DeleteExperience @exp_id INT AS
DELETE FROM experiences WHERE exp_id = @exp_id
GO
CREATE PROCEDURE SubmitSkills @talent_id INT, @casting_cat_id INT, @casting_subcat_id INT,
  @experience NVARCHAR(MAX), @video_id INT, @audio_id INT
AS
INSERT INTO skills (talent_id, casting_cat_id, casting_subcat_id, experience, video_id, audio_id)
VALUES (@talent_id, @casting_cat_id, @casting_subcat_id, @experience, @video_id, @audio_id)
GO
CREATE PROCEDURE GetTalentSkillsbyid @talent_id INT AS
SELECT s.*, c.casting_cat_name, sc.casting_subcat_name FROM skills s
JOIN casting_categories c ON c.casting_cat_id = s.casting_cat_id
JOIN casting_subcategories sc ON sc.casting_subcat_id = s.casting_subcat_id WHERE s.talent_id = @talent_id
GO
CREATE PROCEDURE DeleteSkills @skill_id INT AS
DELETE FROM skills WHERE skill_id = @skill_id
GO
CREATE PROCEDURE CreateProject @project_name NVARCHAR(100), @place NVARCHAR(100), @startdate DATETIME,
  @enddate DATETIME, @director_id INT, @project_desc NVARCHAR(MAX)
AS
INSERT INTO projects (project_name, place, startdate, enddate, director_id, project_desc)
VALUES (@project_name, @place, @startdate, @enddate, @director_id, @project_desc)
GO
CREATE PROCEDURE GetProject AS
SELECT * FROM projects
GO
CREATE PROCEDURE GetProjectData AS
SELECT p.*, u.first_name, u.last_name FROM projects p JOIN users u ON u.user_id = p.director_id
GO
CREATE PROCEDURE GetProjectbydirectorid @dirid INT AS
SELECT * FROM projects WHERE director_id = @dirid
GO
CREATE PROCEDURE CreateAudition @audition_desc NVARCHAR(MAX), @project_id INT AS
INSERT INTO auditions (audition_desc, project_id) VALUES (@audition_desc, @project_id)
GO
CREATE PROCEDURE GetAuditionDetails AS
SELECT a.*, p.project_name, p.place, p.startdate, p.enddate FROM auditions a
JOIN projects p ON p.project_id = a.project_id
GO
CREATE PROCEDURE CheckApplyAudition @audition_id INT, @talent_id INT AS
SELECT * FROM applications WHERE audition_id = @audition_id AND talent_id = @talent_id
GO
CREATE PROCEDURE ApplyAudition @audition_id INT, @talent_id INT AS
INSERT INTO applications (audition_id, talent_id) VALUES (@audition_id, @talent_id)
GO
CREATE PROCEDURE SendMail @sender_id INT, @receiver_id INT, @mail_msg NVARCHAR(MAX), @send_date DATETIME AS
INSERT INTO mails (sender_id, receiver_id, mail_msg, send_date) VALUES (@sender_id, @receiver_id, @mail_msg, @send_date)
GO
CREATE PROCEDURE GetInboxMsg @rid INT AS
SELECT m.*, u.user_name, u.first_name, u.last_name FROM mails m JOIN users u ON u.user_id = m.sender_id
WHERE m.receiver_id = @rid ORDER BY m.mail_id
GO
CREATE PROCEDURE GetAgents AS
SELECT * FROM users WHERE user_role = 'Agent'
GO
CREATE PROCEDURE GetDirectors AS
SELECT * FROM users WHERE user_role = 'Director'
GO
CREATE PROCEDURE GetTalentbyProjectid @project_id INT AS
SELECT DISTINCT u.user_id AS talent_id, u.first_name, u.last_name, u.gender, u.email_id, u.ph_no
FROM applications ap JOIN auditions a ON a.audition_id = ap.audition_id JOIN users u ON u.user_id = ap.talent_id
WHERE a.project_id = @project_id
GO
CREATE PROCEDURE SortlistedbyAgent @talent_id INT, @agent_id INT, @project_id INT AS
INSERT INTO agent_shortlists (talent_id, agent_id, project_id) VALUES (@talent_id, @agent_id, @project_id)
GO
CREATE PROCEDURE CheckSortlistbyAgent @talent_id INT, @agent_id INT, @project_id INT AS
SELECT * FROM agent_shortlists WHERE talent_id = @talent_id AND agent_id = @agent_id AND project_id = @project_id
GO
CREATE PROCEDURE GetSortlistbyAgent @agent_id INT, @project_id INT AS
SELECT s.*, u.first_name, u.last_name, u.gender, u.email_id, u.ph_no FROM agent_shortlists s
JOIN users u ON u.user_id = s.talent_id WHERE s.agent_id = @agent_id AND s.project_id = @project_id
GO
CREATE PROCEDURE GetTalentsselectedbyAgent @project_id INT AS
SELECT s.*, u.first_name, u.last_name, u.gender, u.email_id, u.ph_no FROM agent_shortlists s
JOIN users u ON u.user_id = s.talent_id WHERE s.project_id = @project_id
GO
CREATE PROCEDURE SortlistedbyDirector @talent_id INT, @agent_id INT, @director_id INT, @project_id INT AS
INSERT INTO director_shortlists (talent_id, agent_id, director_id, project_id)
VALUES (@talent_id, @agent_id, @director_id, @project_id)
GO
CREATE PROCEDURE CheckSortlistbyDirector @talent_id INT, @agent_id INT, @director_id INT, @project_id INT AS
SELECT * FROM director_shortlists WHERE talent_id = @talent_id AND agent_id = @agent_id
  AND director_id = @director_id AND project_id = @project_id
GO
CREATE PROCEDURE GetSortlistbyDirector @dirid INT, @project_id INT AS
SELECT s.*, u.first_name, u.last_name, u.gender, u.email_id, u.ph_no FROM director_shortlists s
JOIN users u ON u.user_id = s.talent_id WHERE s.director_id = @dirid AND s.project_id = @project_id
GO
