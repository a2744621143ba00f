/*
 * Holds an email and password hash pair as plain settable data.
 */
using System;

namespace Syterio.DAL.Bongo
{
	public	class BongoLogin
	{
		public BongoLogin()
		{

		}
		public String Email { get; set;}
		public String PasswordHash { get; set;}
	}
}
