/*
 * Builds a fixed list of two-letter codes paired with country and territory names and publishes
 * them as two upper-cased, index-aligned string arrays, cntryCodes and cntryNames. The pairs first
 * go into a local DataTable, then a loop copies each row, in the order it was added, into both
 * arrays. The same index in both arrays refers to the same pair. Each call rebuilds the list from
 * scratch and replaces both arrays.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace InterestNet
{
    public partial class FTDFormInfoCtrl : UserControl
    {
        /// <summary>
        /// Fills cntryCodes and cntryNames from the hard-coded list below; after it returns, both
        /// arrays hold 248 entries, and cntryNames[i] is the upper-cased name for the upper-cased
        /// code in cntryCodes[i]. It reads no input and does not depend on any earlier state; any
        /// arrays assigned before the call are replaced, not merged, so code holding the previous
        /// array references keeps the old contents.
        /// </summary>
        void LoadCntryData()
        {
            // The table is only a local staging area: it is created, filled and read inside this
            // method. It has no primary key or unique constraint, so rows with the same code are
            // accepted without error and all of them are kept.
            DataTable FTDCntryName = new DataTable();
            // The column names are also used as string keys by the copy loop at the end; renaming
            // a column here without changing the loop makes the row indexer throw at run time.
            FTDCntryName.Columns.Add("CtnyCode", typeof(string));
            // The column order set here is what each object[] passed to Rows.Add relies on: the
            // first element fills CtnyCode and the second fills CtnyName.
            FTDCntryName.Columns.Add("CtnyName", typeof(string));
            // Each entry is a { code, name } pair in column order. Codes are entered in lower case
            // and names in mixed case; the copy loop upper-cases both, so letter case here does
            // not affect the stored arrays.
            FTDCntryName.Rows.Add(new object[] { "ac", "Ascension Island" });
            FTDCntryName.Rows.Add(new object[] { "ad", "Andorra" });
            FTDCntryName.Rows.Add(new object[] { "ae", "United Arab Emirates" });
            FTDCntryName.Rows.Add(new object[] { "af", "Afghanistan" });
            FTDCntryName.Rows.Add(new object[] { "ag", "Antigua And Barbuda" });
            FTDCntryName.Rows.Add(new object[] { "ai", "Anguilla" });
            FTDCntryName.Rows.Add(new object[] { "al", "Albania" });
            FTDCntryName.Rows.Add(new object[] { "am", "Armenia" });
            FTDCntryName.Rows.Add(new object[] { "an", "Netherlands Antilles" });
            FTDCntryName.Rows.Add(new object[] { "ao", "Angola" });
            FTDCntryName.Rows.Add(new object[] { "aq", "Antarctica" });
            FTDCntryName.Rows.Add(new object[] { "ar", "Argentina" });
            FTDCntryName.Rows.Add(new object[] { "as", "American Samoa" });
            FTDCntryName.Rows.Add(new object[] { "at", "Austria" });
            FTDCntryName.Rows.Add(new object[] { "au", "Australia" });
            FTDCntryName.Rows.Add(new object[] { "aw", "Aruba" });
            // Non-ASCII letters are kept and upper-cased along with the rest, so this name is
            // stored as "ÅLAND", not as a plain-ASCII spelling.
            FTDCntryName.Rows.Add(new object[] { "ax", "Åland" });
            FTDCntryName.Rows.Add(new object[] { "az", "Azerbaijan" });
            FTDCntryName.Rows.Add(new object[] { "ba", "Bosnia And Herzegovina" });
            FTDCntryName.Rows.Add(new object[] { "bb", "Barbados" });
            FTDCntryName.Rows.Add(new object[] { "be", "Belgium" });
            // The rows are not in strict alphabetical order: "bd" comes after "be" here, and more
            // entries are out of place further down. Because the arrays keep this insertion order,
            // they cannot be assumed sorted, and a binary search over cntryCodes would not find
            // every code.
            FTDCntryName.Rows.Add(new object[] { "bd", "Bangladesh" });
            FTDCntryName.Rows.Add(new object[] { "bf", "Burkina Faso" });
            FTDCntryName.Rows.Add(new object[] { "bg", "Bulgaria" });
            FTDCntryName.Rows.Add(new object[] { "bh", "Bahrain" });
            FTDCntryName.Rows.Add(new object[] { "bi", "Burundi" });
            FTDCntryName.Rows.Add(new object[] { "bj", "Benin" });
            FTDCntryName.Rows.Add(new object[] { "bm", "Bermuda" });
            FTDCntryName.Rows.Add(new object[] { "bn", "Brunei Darussalam" });
            FTDCntryName.Rows.Add(new object[] { "bo", "Bolivia" });
            FTDCntryName.Rows.Add(new object[] { "br", "Brazil" });
            FTDCntryName.Rows.Add(new object[] { "bs", "Bahamas" });
            FTDCntryName.Rows.Add(new object[] { "bt", "Bhutan" });
            FTDCntryName.Rows.Add(new object[] { "bv", "Bouvet Island" });
            FTDCntryName.Rows.Add(new object[] { "bw", "Botswana" });
            FTDCntryName.Rows.Add(new object[] { "by", "Belarus" });
            FTDCntryName.Rows.Add(new object[] { "bz", "Belize" });
            FTDCntryName.Rows.Add(new object[] { "ca", "Canada" });
            FTDCntryName.Rows.Add(new object[] { "cc", "Cocos (Keeling) Islands" });
            FTDCntryName.Rows.Add(new object[] { "cd", "Congo (Democratic Republic)" });
            FTDCntryName.Rows.Add(new object[] { "cf", "Central African Republic" });
            FTDCntryName.Rows.Add(new object[] { "cg", "Congo (Republic)" });
            FTDCntryName.Rows.Add(new object[] { "ch", "Switzerland" });
            // Names containing a typographic apostrophe (’) keep it unchanged after upper-casing.
            // A comparison against text typed with a straight apostrophe (') will not match these
            // entries.
            FTDCntryName.Rows.Add(new object[] { "ci", "Cote D’Ivoire" });
            FTDCntryName.Rows.Add(new object[] { "ck", "Cook Islands" });
            FTDCntryName.Rows.Add(new object[] { "cl", "Chile" });
            FTDCntryName.Rows.Add(new object[] { "cm", "Cameroon" });
            FTDCntryName.Rows.Add(new object[] { "cn", "People’s Republic of China" });
            FTDCntryName.Rows.Add(new object[] { "co", "Colombia" });
            FTDCntryName.Rows.Add(new object[] { "cr", "Costa Rica" });
            FTDCntryName.Rows.Add(new object[] { "cu", "Cuba" });
            FTDCntryName.Rows.Add(new object[] { "cv", "Cape Verde" });
            FTDCntryName.Rows.Add(new object[] { "cx", "Christmas Island" });
            FTDCntryName.Rows.Add(new object[] { "cy", "Cyprus" });
            FTDCntryName.Rows.Add(new object[] { "cz", "Czech Republic" });
            FTDCntryName.Rows.Add(new object[] { "de", "Germany" });
            FTDCntryName.Rows.Add(new object[] { "dj", "Djibouti" });
            FTDCntryName.Rows.Add(new object[] { "dk", "Denmark" });
            FTDCntryName.Rows.Add(new object[] { "dm", "Dominica" });
            FTDCntryName.Rows.Add(new object[] { "do", "Dominican Republic" });
            FTDCntryName.Rows.Add(new object[] { "dz", "Algeria" });
            FTDCntryName.Rows.Add(new object[] { "ec", "Ecuador" });
            FTDCntryName.Rows.Add(new object[] { "ee", "Estonia" });
            FTDCntryName.Rows.Add(new object[] { "eg", "Egypt" });
            FTDCntryName.Rows.Add(new object[] { "er", "Eritrea" });
            FTDCntryName.Rows.Add(new object[] { "es", "Spain" });
            FTDCntryName.Rows.Add(new object[] { "et", "Ethiopia" });
            // This code is the only one with a capital letter in the source list. After ToUpper it
            // becomes "EU", the same form as every other code, so the mixed case has no effect on
            // the stored value.
            FTDCntryName.Rows.Add(new object[] { "eU", "European Union" });
            FTDCntryName.Rows.Add(new object[] { "fi", "Finland" });
            FTDCntryName.Rows.Add(new object[] { "fj", "Fiji" });
            FTDCntryName.Rows.Add(new object[] { "fk", "Falkland Islands (Malvinas)" });
            FTDCntryName.Rows.Add(new object[] { "fm", "Micronesia, Federated States Of" });
            FTDCntryName.Rows.Add(new object[] { "fo", "Faroe Islands" });
            FTDCntryName.Rows.Add(new object[] { "fr", "France" });
            FTDCntryName.Rows.Add(new object[] { "ga", "Gabon" });
            // "United Kingdom" appears under two codes: "gb" here and "uk" further down. A search
            // of cntryNames for this name can therefore return either index, depending on which
            // match the caller takes first.
            FTDCntryName.Rows.Add(new object[] { "gb", "United Kingdom" });
            FTDCntryName.Rows.Add(new object[] { "gd", "Grenada" });
            FTDCntryName.Rows.Add(new object[] { "ge", "Georgia" });
            FTDCntryName.Rows.Add(new object[] { "gf", "French Guiana" });
            FTDCntryName.Rows.Add(new object[] { "gg", "Guernsey" });
            FTDCntryName.Rows.Add(new object[] { "gh", "Ghana" });
            FTDCntryName.Rows.Add(new object[] { "gi", "Gibraltar" });
            FTDCntryName.Rows.Add(new object[] { "gl", "Greenland" });
            FTDCntryName.Rows.Add(new object[] { "gm", "Gambia" });
            FTDCntryName.Rows.Add(new object[] { "gn", "Guinea" });
            FTDCntryName.Rows.Add(new object[] { "gp", "Guadeloupe" });
            FTDCntryName.Rows.Add(new object[] { "gq", "Equatorial Guinea" });
            FTDCntryName.Rows.Add(new object[] { "gr", "Greece" });
            FTDCntryName.Rows.Add(new object[] { "gs", "South Georgia And The South Sandwich Islands" });
            FTDCntryName.Rows.Add(new object[] { "gt", "Guatemala" });
            FTDCntryName.Rows.Add(new object[] { "gu", "Guam" });
            FTDCntryName.Rows.Add(new object[] { "gw", "Guinea-Bissau" });
            FTDCntryName.Rows.Add(new object[] { "gy", "Guyana" });
            FTDCntryName.Rows.Add(new object[] { "hk", "Hong Kong" });
            FTDCntryName.Rows.Add(new object[] { "hm", "Heard And Mc Donald Islands" });
            FTDCntryName.Rows.Add(new object[] { "hn", "Honduras" });
            FTDCntryName.Rows.Add(new object[] { "hr", "Croatia (local name: Hrvatska)" });
            FTDCntryName.Rows.Add(new object[] { "ht", "Haiti" });
            FTDCntryName.Rows.Add(new object[] { "hu", "Hungary" });
            FTDCntryName.Rows.Add(new object[] { "id", "Indonesia" });
            FTDCntryName.Rows.Add(new object[] { "ie", "Ireland" });
            FTDCntryName.Rows.Add(new object[] { "il", "Israel" });
            FTDCntryName.Rows.Add(new object[] { "im", "Isle of Man" });
            FTDCntryName.Rows.Add(new object[] { "in", "India" });
            FTDCntryName.Rows.Add(new object[] { "io", "British Indian Ocean Territory" });
            FTDCntryName.Rows.Add(new object[] { "iq", "Iraq" });
            FTDCntryName.Rows.Add(new object[] { "ir", "Iran (Islamic Republic Of)" });
            FTDCntryName.Rows.Add(new object[] { "is", "Iceland" });
            FTDCntryName.Rows.Add(new object[] { "it", "Italy" });
            FTDCntryName.Rows.Add(new object[] { "je", "Jersey" });
            FTDCntryName.Rows.Add(new object[] { "jm", "Jamaica" });
            FTDCntryName.Rows.Add(new object[] { "jo", "Jordan" });
            FTDCntryName.Rows.Add(new object[] { "jp", "Japan" });
            FTDCntryName.Rows.Add(new object[] { "ke", "Kenya" });
            FTDCntryName.Rows.Add(new object[] { "kg", "Kyrgyzstan" });
            FTDCntryName.Rows.Add(new object[] { "kh", "Cambodia" });
            FTDCntryName.Rows.Add(new object[] { "ki", "Kiribati" });
            FTDCntryName.Rows.Add(new object[] { "km", "Comoros" });
            FTDCntryName.Rows.Add(new object[] { "kn", "Saint Kitts And Nevis" });
            FTDCntryName.Rows.Add(new object[] { "kr", "Korea, Republic Of" });
            FTDCntryName.Rows.Add(new object[] { "kw", "Kuwait" });
            FTDCntryName.Rows.Add(new object[] { "ky", "Cayman Islands" });
            FTDCntryName.Rows.Add(new object[] { "kz", "Kazakhstan" });
            FTDCntryName.Rows.Add(new object[] { "la", "Lao People’s Democratic Republic" });
            FTDCntryName.Rows.Add(new object[] { "lb", "Lebanon" });
            FTDCntryName.Rows.Add(new object[] { "lc", "Saint Lucia" });
            FTDCntryName.Rows.Add(new object[] { "li", "Liechtenstein" });
            FTDCntryName.Rows.Add(new object[] { "lk", "Sri Lanka" });
            FTDCntryName.Rows.Add(new object[] { "lr", "Liberia" });
            FTDCntryName.Rows.Add(new object[] { "ls", "Lesotho" });
            FTDCntryName.Rows.Add(new object[] { "lt", "Lithuania" });
            FTDCntryName.Rows.Add(new object[] { "lu", "Luxembourg" });
            FTDCntryName.Rows.Add(new object[] { "lv", "Latvia" });
            FTDCntryName.Rows.Add(new object[] { "ly", "Libyan Arab Jamahiriya" });
            FTDCntryName.Rows.Add(new object[] { "ma", "Morocco" });
            FTDCntryName.Rows.Add(new object[] { "mc", "Monaco" });
            FTDCntryName.Rows.Add(new object[] { "md", "Moldova, Republic Of" });
            FTDCntryName.Rows.Add(new object[] { "me", "Montenegro" });
            FTDCntryName.Rows.Add(new object[] { "mg", "Madagascar" });
            FTDCntryName.Rows.Add(new object[] { "mh", "Marshall Islands" });
            FTDCntryName.Rows.Add(new object[] { "mk", "Macedonia, The Former Yugoslav Republic Of" });
            FTDCntryName.Rows.Add(new object[] { "ml", "Mali" });
            FTDCntryName.Rows.Add(new object[] { "mm", "Myanmar" });
            FTDCntryName.Rows.Add(new object[] { "mn", "Mongolia" });
            FTDCntryName.Rows.Add(new object[] { "mo", "Macau" });
            FTDCntryName.Rows.Add(new object[] { "mp", "Northern Mariana Islands" });
            FTDCntryName.Rows.Add(new object[] { "mq", "Martinique" });
            FTDCntryName.Rows.Add(new object[] { "mr", "Mauritania" });
            FTDCntryName.Rows.Add(new object[] { "ms", "Montserrat" });
            FTDCntryName.Rows.Add(new object[] { "mt", "Malta" });
            FTDCntryName.Rows.Add(new object[] { "mu", "Mauritius" });
            FTDCntryName.Rows.Add(new object[] { "mv", "Maldives" });
            FTDCntryName.Rows.Add(new object[] { "mw", "Malawi" });
            FTDCntryName.Rows.Add(new object[] { "mx", "Mexico" });
            FTDCntryName.Rows.Add(new object[] { "my", "Malaysia" });
            FTDCntryName.Rows.Add(new object[] { "mz", "Mozambique" });
            FTDCntryName.Rows.Add(new object[] { "na", "Namibia" });
            FTDCntryName.Rows.Add(new object[] { "nc", "New Caledonia" });
            FTDCntryName.Rows.Add(new object[] { "ne", "Niger" });
            FTDCntryName.Rows.Add(new object[] { "nf", "Norfolk Island" });
            FTDCntryName.Rows.Add(new object[] { "ng", "Nigeria" });
            FTDCntryName.Rows.Add(new object[] { "ni", "Nicaragua" });
            FTDCntryName.Rows.Add(new object[] { "nl", "Netherlands" });
            FTDCntryName.Rows.Add(new object[] { "no", "Norway" });
            FTDCntryName.Rows.Add(new object[] { "np", "Nepal" });
            FTDCntryName.Rows.Add(new object[] { "nr", "Nauru" });
            FTDCntryName.Rows.Add(new object[] { "nu", "Niue" });
            FTDCntryName.Rows.Add(new object[] { "nz", "New Zealand" });
            FTDCntryName.Rows.Add(new object[] { "om", "Oman" });
            FTDCntryName.Rows.Add(new object[] { "pa", "Panama" });
            FTDCntryName.Rows.Add(new object[] { "pe", "Peru" });
            FTDCntryName.Rows.Add(new object[] { "pf", "French Polynesia" });
            FTDCntryName.Rows.Add(new object[] { "pg", "Papua New Guinea" });
            FTDCntryName.Rows.Add(new object[] { "ph", "Philippines, Republic of the" });
            FTDCntryName.Rows.Add(new object[] { "pk", "Pakistan" });
            FTDCntryName.Rows.Add(new object[] { "pl", "Poland" });
            FTDCntryName.Rows.Add(new object[] { "pm", "St. Pierre And Miquelon" });
            FTDCntryName.Rows.Add(new object[] { "pn", "Pitcairn" });
            FTDCntryName.Rows.Add(new object[] { "pr", "Puerto Rico" });
            FTDCntryName.Rows.Add(new object[] { "ps", "Palestine" });
            FTDCntryName.Rows.Add(new object[] { "pt", "Portugal" });
            FTDCntryName.Rows.Add(new object[] { "pw", "Palau" });
            FTDCntryName.Rows.Add(new object[] { "py", "Paraguay" });
            FTDCntryName.Rows.Add(new object[] { "qa", "Qatar" });
            FTDCntryName.Rows.Add(new object[] { "re", "Reunion" });
            FTDCntryName.Rows.Add(new object[] { "ro", "Romania" });
            FTDCntryName.Rows.Add(new object[] { "rs", "Serbia" });
            FTDCntryName.Rows.Add(new object[] { "ru", "Russian Federation" });
            FTDCntryName.Rows.Add(new object[] { "rw", "Rwanda" });
            FTDCntryName.Rows.Add(new object[] { "sa", "Saudi Arabia" });
            // This "uk" row sits among the "s" codes and uses the same code as the later United
            // Kingdom row. Both rows are kept, so after the copy "UK" occurs at two indices with
            // two different names. Code that maps a code to a name must decide which match to use.
            FTDCntryName.Rows.Add(new object[] { "uk", "Scotland" });
            FTDCntryName.Rows.Add(new object[] { "sb", "Solomon Islands" });
            FTDCntryName.Rows.Add(new object[] { "sc", "Seychelles" });
            FTDCntryName.Rows.Add(new object[] { "sd", "Sudan" });
            FTDCntryName.Rows.Add(new object[] { "se", "Sweden" });
            FTDCntryName.Rows.Add(new object[] { "sg", "Singapore" });
            FTDCntryName.Rows.Add(new object[] { "sh", "St. Helena" });
            FTDCntryName.Rows.Add(new object[] { "si", "Slovenia" });
            FTDCntryName.Rows.Add(new object[] { "sj", "Svalbard And Jan Mayen Islands" });
            FTDCntryName.Rows.Add(new object[] { "sk", "Slovakia (Slovak Republic)" });
            FTDCntryName.Rows.Add(new object[] { "sl", "Sierra Leone" });
            FTDCntryName.Rows.Add(new object[] { "sm", "San Marino" });
            FTDCntryName.Rows.Add(new object[] { "sn", "Senegal" });
            FTDCntryName.Rows.Add(new object[] { "so", "Somalia" });
            FTDCntryName.Rows.Add(new object[] { "sr", "Suriname" });
            FTDCntryName.Rows.Add(new object[] { "st", "Sao Tome And Principe" });
            // The list contains codes for regions that no longer exist under these names, such as
            // this one and the two East Timor rows. Users can still pick them, so the stored data
            // can contain any of these codes.
            FTDCntryName.Rows.Add(new object[] { "su", "Soviet Union" });
            FTDCntryName.Rows.Add(new object[] { "sv", "El Salvador" });
            FTDCntryName.Rows.Add(new object[] { "sy", "Syrian Arab Republic" });
            FTDCntryName.Rows.Add(new object[] { "sz", "Swaziland" });
            FTDCntryName.Rows.Add(new object[] { "tc", "Turks And Caicos Islands" });
            FTDCntryName.Rows.Add(new object[] { "td", "Chad" });
            FTDCntryName.Rows.Add(new object[] { "tf", "French Southern Territories" });
            FTDCntryName.Rows.Add(new object[] { "tg", "Togo" });
            FTDCntryName.Rows.Add(new object[] { "th", "Thailand" });
            FTDCntryName.Rows.Add(new object[] { "tj", "Tajikistan" });
            FTDCntryName.Rows.Add(new object[] { "tk", "Tokelau" });
            // "ti" is placed between "tk" and "tm", and "tp" follows "to". Both represent East
            // Timor, so that name appears twice, once under each code.
            FTDCntryName.Rows.Add(new object[] { "ti", "East Timor (new code)" });
            FTDCntryName.Rows.Add(new object[] { "tm", "Turkmenistan" });
            FTDCntryName.Rows.Add(new object[] { "tn", "Tunisia" });
            FTDCntryName.Rows.Add(new object[] { "to", "Tonga" });
            FTDCntryName.Rows.Add(new object[] { "tp", "East Timor (old code)" });
            FTDCntryName.Rows.Add(new object[] { "tr", "Turkey" });
            FTDCntryName.Rows.Add(new object[] { "tt", "Trinidad And Tobago" });
            FTDCntryName.Rows.Add(new object[] { "tv", "Tuvalu" });
            FTDCntryName.Rows.Add(new object[] { "tw", "Taiwan" });
            FTDCntryName.Rows.Add(new object[] { "tz", "Tanzania, United Republic Of" });
            FTDCntryName.Rows.Add(new object[] { "ua", "Ukraine" });
            FTDCntryName.Rows.Add(new object[] { "ug", "Uganda" });
            // This is the second "UK" row. Taking the first match in index order returns the
            // "SCOTLAND" entry, not this one.
            FTDCntryName.Rows.Add(new object[] { "uk", "United Kingdom" });
            FTDCntryName.Rows.Add(new object[] { "um", "United States Minor Outlying Islands" });
            FTDCntryName.Rows.Add(new object[] { "us", "United States" });
            FTDCntryName.Rows.Add(new object[] { "uy", "Uruguay" });
            FTDCntryName.Rows.Add(new object[] { "uz", "Uzbekistan" });
            FTDCntryName.Rows.Add(new object[] { "va", "Vatican City State (Holy See)" });
            FTDCntryName.Rows.Add(new object[] { "vc", "Saint Vincent And The Grenadines" });
            FTDCntryName.Rows.Add(new object[] { "ve", "Venezuela" });
            FTDCntryName.Rows.Add(new object[] { "vg", "Virgin Islands (British)" });
            FTDCntryName.Rows.Add(new object[] { "vi", "Virgin Islands (U.S.)" });
            FTDCntryName.Rows.Add(new object[] { "vn", "Viet Nam" });
            FTDCntryName.Rows.Add(new object[] { "vu", "Vanuatu" });
            FTDCntryName.Rows.Add(new object[] { "wf", "Wallis And Futuna Islands" });
            FTDCntryName.Rows.Add(new object[] { "ws", "Samoa" });
            FTDCntryName.Rows.Add(new object[] { "ye", "Yemen" });
            FTDCntryName.Rows.Add(new object[] { "yt", "Mayotte" });
            FTDCntryName.Rows.Add(new object[] { "za", "South Africa" });
            FTDCntryName.Rows.Add(new object[] { "zm", "Zambia" });
            // This is the last row. Rows occupy one call each from the first Add to this one,
            // giving 248 rows. Adding or removing a row changes the array lengths below, because
            // they come from Rows.Count, not from a fixed size.
            FTDCntryName.Rows.Add(new object[] { "zw", "Zimbabwe" });

            // Both arrays are sized from the same row count so that every index valid in one is
            // valid in the other. Code that reads them in parallel relies on this equal length.
            cntryCodes = new string[FTDCntryName.Rows.Count];
            // Assigning a fresh array here drops whatever cntryNames held before. Any list or
            // control already filled from the old array does not change until it is filled again.
            cntryNames = new string[FTDCntryName.Rows.Count];

            // The loop walks the rows in insertion order, so index x in both arrays refers to the
            // x-th Rows.Add call above. For example, index 0 receives "AC" and "ASCENSION ISLAND",
            // and index 1 receives "AD" and "ANDORRA".
            for (int x = 0; x < FTDCntryName.Rows.Count; x++)
            {
                // ToString() on the stored object returns the string that was added, and ToUpper()
                // without arguments uses the current culture. Under a Turkish culture, for
                // example, "ci" becomes "Cİ" with a dotted capital I. Such a value would not equal
                // an invariant upper-case "CI" in a later ordinal comparison.
                cntryCodes[x] = FTDCntryName.Rows[x]["CtnyCode"].ToString().ToUpper();
                // Names are upper-cased the same way as codes, so the arrays hold display forms
                // such as "UNITED STATES". Any comparison against them must upper-case its input
                // with the same culture, or use a case-insensitive comparison.
                cntryNames[x] = FTDCntryName.Rows[x]["CtnyName"].ToString().ToUpper();
            }
        }
    }
}
