/*
 * Holds and runs a user-supplied document program: Program sets its source, TryCompile builds it
 * with a reference to TORTALIX.General.dll from AssembliesLocation, the CompileError properties
 * report the result, and Assemble runs it to produce document text. Deriving from
 * MarshalByRefObject lets code in another application domain call it through a proxy.
 * AssembliesLocation must be set before Program, and TryCompile must succeed before Assemble.
 */
using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
    // ----------------------------------------
    // Used to execute program


    // This class Wraps the assembler - It is run from a child assembler class that runs in a separate appdomain
    // - necessary because can't load/unload assemblies in a single appdomain.


    internal class DocumentAssemblerRemote : MarshalByRefObject
    {
        private ProgramScript _ProgramScript = null;
        private string _AssembliesLocation = string.Empty;

        public DocumentAssemblerRemote()
        {
        }

        public string AssembliesLocation
        {
            get { return _AssembliesLocation; }
            set { _AssembliesLocation = value; }
        }

        public string Program
        {
            get {	if (_ProgramScript == null) return string.Empty;
                    return _ProgramScript.SourceCodeUnits[0]; }
            // Each assignment replaces the script and discards any earlier compile result; the
            // reference path is read from AssembliesLocation at this moment, so changing that
            // property afterwards does not affect this script.
            set {	_ProgramScript = new ProgramScript(value);
                    _ProgramScript.ReferencedAssemblies.Add(FileTools.CombinePath(AssembliesLocation, "TORTALIX.General.dll"));}
        }

        public bool TryCompile()
        {
            return _ProgramScript.TryCompile();
        }

        public bool Compiled
        {
            get { return ((_ProgramScript.Assembly != null)); }
        }

        public string CompileErrorMessage
        {
            get { if (_ProgramScript == null) return string.Empty;
            return _ProgramScript.CompileErrorMessage; }
        }

        public string CompileErrorFirstLine
        {
            get { if (_ProgramScript == null) return string.Empty;
            return _ProgramScript.CompileErrors[0].ErrorText; }

        }

        public int CompileErrorFirstLineNo
        {
            // -1 signals that no program has been set.
            get { if (_ProgramScript == null) return -1;
            return _ProgramScript.CompileErrors[0].Line; }
        }

        public string Assemble(ClassSafeWrapper.DataItem[] DataItems)
        {
            List<object> Refs = new List<object>();

            foreach (ClassSafeWrapper.DataItem Item in DataItems)
            {
                // Each data item is rebuilt through ImportClassInstanceAndWrap against the
                // compiled assembly, with "DocumentAssembly" passed along, so the program receives
                // objects of its own types; the list keeps the order of DataItems, which becomes
                // the argument order for ProduceDocument.
                Refs.Add(ClassSafeWrapper.ImportClassInstanceAndWrap(Item, _ProgramScript.Assembly, "DocumentAssembly"));
            }
            _ProgramScript.Run("ProduceDocument", Refs.ToArray());
            return _ProgramScript.GetStaticPropertyValue("Document").ToString();
        }
    }
}
