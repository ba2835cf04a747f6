/*
 * Reads non-public properties of a WinForms BindingManagerBase through reflection, caching each
 * member it finds in a static table keyed first by the manager's runtime type and then by member
 * name. DataSource and BindType return null when the manager is null or the property is not found.
 * IsBinding returns false for a null manager.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace Renvaren.UIElements.Binding
{
	static class BindingHelper
	{
		static Hashtable m_membersInfo = new Hashtable();

		/// <summary>
		/// Searches public and non-public instance members of the manager's runtime type. Only
		/// members actually found are cached, so a name that does not exist is looked up again on
		/// every call.
		/// </summary>
		static MemberInfo GetMemberInfo(BindingManagerBase bmb, string memberName, bool bProperty)
		{
			Type tp = bmb.GetType();
			Hashtable typeInfo = m_membersInfo[tp] as Hashtable;
			if (typeInfo == null)
			{
				typeInfo = new Hashtable();
				m_membersInfo[tp] = typeInfo;
			}
			MemberInfo mi = null;
			if (typeInfo != null)
			{
				mi = typeInfo[memberName] as MemberInfo;
				if (mi == null)
				{
					if (bProperty)
						mi = tp.GetProperty(memberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					else
						mi = tp.GetMethod(memberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					if (mi != null)
						typeInfo[memberName] = mi;
				}
			}
			return mi;
		}
		public static bool IsBinding(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				PropertyInfo info = GetMemberInfo(bmb, "IsBinding", true) as PropertyInfo;
				if (info != null)
					return (bool)info.GetValue(bmb, null);
				return !bmb.IsBindingSuspended; // a framework without the internal member (Mono)
			}
			return false;
		}
		public static object DataSource(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				PropertyInfo info = GetMemberInfo(bmb, "DataSource", true) as PropertyInfo;
				if (info != null)
					return info.GetValue(bmb, null);
			}
			return null;
		}
		public static Type BindType(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				PropertyInfo info = GetMemberInfo(bmb, "BindType", true) as PropertyInfo;
				if (info != null)
					return (Type)info.GetValue(bmb, null);
			}
			return null;
		}
	}
}
