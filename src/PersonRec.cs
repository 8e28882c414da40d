/*
 * Read-only pair of a person's numeric ID and name, exposing the ID as text.
 */
namespace cs
{
	/// <summary>
	/// Summary description for PersonRec.
	/// </summary>
	public class PersonRec
	{
		private int personid;
		private string personname;
		
		public string PersonID
		{
			get
			{
				return personid.ToString();
			}
		}
		
		public string PersonName
		{
			get
			{
				return personname;
			}
		}
		
		public PersonRec(string aID, string aName)
		{
			// int.Parse throws on text that is not a whole number, so no record is built.
			personid =  int.Parse(aID);
			personname = aName;
		}
		
		public PersonRec(int aID, string aName)
		{
			personid = aID;
			personname = aName;
		}
	}
}
