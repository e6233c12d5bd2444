/*
 * Builds one talent profile and registers it only when the user-name lookup returns no row. It
 * then prints the login row and the country and state pick lists. Every call goes through the same
 * AuditionBuilderProperty object, which holds the field values the methods read.
 */
using System;
using System.Data;

// Registers a talent, logs in and lists countries and states, as a page of the site would.
class Program
{
    /// <summary>
    /// Prints the heading, then one indented line per row with its cells joined by " | ", so a row
    /// holding 1 and India prints as "  1 | India".
    /// </summary>
    static void Print(string heading, DataTable table)
    {
        Console.WriteLine(heading);
        foreach (DataRow row in table.Rows)
            Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
    }

    static void Main(string[] args)
    {
        // A first command-line argument replaces the user name, so the demo can run again under a
        // fresh name instead of reusing the taken one.
        var ap = new AuditionBuilderProperty
        {
            user_name = args.Length > 0 ? args[0] : "asha", password = "secret", first_name = "Asha", last_name = "Rao",
            dob = new DateTime(1995, 8, 21), gender = "F", email_id = "asha@example.com", ph_no = "555-0100",
            address = "12 Hill Road", country_name = "India", state_name = "Maharashtra", city_name = "Mumbai",
            pincode = "400001", profile_image = "images/asha.png", seq_que = "First pet?", seq_ans = "Tiger", user_role = "Talent"
        };
        if (ap.CheckUserName(ap).Rows.Count == 0)
            ap.RegisterUser(ap);
        else
            Console.WriteLine("User name " + ap.user_name + " is taken; logging in with it.");
        Print("Login:", ap.UserLoginData(ap));
        Print("Countries:", ap.GetCountries());
        Print("States of India:", ap.GetStateByCountry("India"));
    }
}
