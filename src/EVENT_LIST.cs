/// <summary>
/// Plain data holder of four public string fields, with no behavior.
/// </summary>
public class EVENT_LIST
{	
		public string index;
        public string banner_url;
		public string banner_open_url;
		public string langding_url;
}
