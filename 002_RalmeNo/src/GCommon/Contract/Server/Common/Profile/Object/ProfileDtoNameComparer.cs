/*
 * Treats two ProfileDto objects as equal when both names are non-empty and match by ordinal
 * comparison ignoring case. A profile with a null or empty name equals no profile, not even
 * another nameless one.
 */
using System;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.Common.Profile.Object
{
	public class ProfileDtoNameComparer : IEqualityComparer<ProfileDto>
	{
		public bool Equals(ProfileDto x, ProfileDto y)
		{
			return !string.IsNullOrEmpty(x.Name) && !string.IsNullOrEmpty(y.Name) && x.Name.Equals(y.Name, StringComparison.OrdinalIgnoreCase);            
		}

		public int GetHashCode(ProfileDto obj)
		{
			return GetHashCode();
		}
	}
}
