/*
 * Script languages that can be chosen: C# or Visual Basic.
 */
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.Win32;

namespace TORTALIX.General
{
	public enum ScriptLanguage
	{
		CSharp, VB,
	}
}
