/*
 * Maps icon names to code points of the Font Awesome font as string constants. A label or
 * FontImageSource shows them as icons only when its font family is a Font Awesome font.
 * AgendaItem.CollapseIcon finds these constants by field name through reflection, so renaming one
 * changes which names it accepts. Being const, each value is built into the code that names it
 * directly, while the reflection lookup reads it at run time.
 */
namespace FontAwesome
{
    /// <summary>
    /// Font Awesome 5 glyphs by the icon names the server's menu and the models use.
    /// </summary>
    public static class FontAwesomeIcons
    {
        /// <summary>
        /// AgendaItem's collapse arrow starts with this name.
        /// </summary>
        public const string ArrowDown = "\uf063";
        public const string ArrowRight = "\uf061";
        public const string ArrowUp = "\uf062";
        public const string Barcode = "\uf02a";
        public const string Bell = "\uf0f3";
        public const string Book = "\uf02d";
        public const string BookOpen = "\uf518";
        public const string BroadcastTower = "\uf519";
        public const string Building = "\uf1ad";
        public const string Bullhorn = "\uf0a1";
        public const string Calendar = "\uf133";
        public const string CalendarAlt = "\uf073";
        public const string CalendarCheck = "\uf274";
        public const string ChartBar = "\uf080";
        public const string ClipboardList = "\uf46d";
        /// <summary>
        /// Holds the same character the Networking chat tab writes as a literal. Changing this
        /// constant therefore does not change that tab's icon.
        /// </summary>
        public const string Comments = "\uf086";
        public const string DoorOpen = "\uf52b";
        public const string Envelope = "\uf0e0";
        public const string Flask = "\uf0c3";
        public const string GlassCheers = "\uf79f";
        public const string Globe = "\uf0ac";
        public const string Handshake = "\uf2b5";
        public const string Heart = "\uf004";
        public const string Home = "\uf015";
        public const string IdCard = "\uf2c2";
        public const string Images = "\uf302";
        public const string InfoCircle = "\uf05a";
        public const string ListAlt = "\uf022";
        public const string Map = "\uf279";
        public const string MapMarkedAlt = "\uf5a0";
        public const string Microphone = "\uf130";
        public const string Newspaper = "\uf1ea";
        public const string Poll = "\uf681";
        public const string Qrcode = "\uf029";
        public const string QuestionCircle = "\uf059";
        public const string Search = "\uf002";
        public const string SignOutAlt = "\uf2f5";
        /// <summary>
        /// Also written as a literal by the Networking favourites tab, which does not read this
        /// constant.
        /// </summary>
        public const string Star = "\uf005";
        public const string User = "\uf007";
        public const string UserEdit = "\uf4ff";
        public const string UserFriends = "\uf500";
        public const string UserTie = "\uf508";
        public const string UserTimes = "\uf235";
        public const string Users = "\uf0c0";
        public const string Video = "\uf03d";
    }
}
