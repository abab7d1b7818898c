/*
 * Holds an ordered list of name and content transforms for a sync pair and applies them as one
 * chain. TransformLoop picks the order: list order for the sequence direction, and reverse order
 * for the other direction. Each public transform method then applies each step forward or
 * reversed, depending on whether that transform's own direction matches the request. Every list or
 * direction change goes through NotifyChanged, which tells the owning pair and clears the cached
 * content flag. Test runs a sample file through the chain and back, and reports whether the round
 * trip gives the original names and content.
 */
namespace LorneTor {

	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Text;

	using TORTALIX.General;

	public class SyncTransforms : Collection<SyncTransform>, ISupportsObjectGenericSerializer {

		private SyncPair _SyncPair;
		/// <summary>
		/// Null means unknown. CanTransformFileContent fills it on first read and NotifyChanged
		/// resets it, so it always reflects the current list.
		/// </summary>
		private bool? _CanTransformFileContent = null;
		private SyncDirectionType _SequenceDirection = SyncDirectionType.LeftToRight;

		/// <summary>
		/// Appended to every error raised by the three Transform methods, after the failing name
		/// and two line breaks.
		/// </summary>
		private const string TransformFailureMessage = "Transforms may fail typically if you have changed transform settings when you already have files on the destination side or new untransformed files from elsewhere have appeared on the destination side.  The reverse transform would then fail.  You may have to manually remove the incorrect files from the destination side and sync them again.";

		/// <summary>
		/// The pair is kept for NotifyChanged, which forwards every change to it.
		/// </summary>
		public SyncTransforms(SyncPair SyncPair) {
			this._SyncPair = SyncPair;
		}

		public SyncPair SyncPair {
			get {
				return this._SyncPair;
			}
		}

		/// <summary>
		/// Called after each insert, replace, remove, clear and real direction change; the cache
		/// reset makes the next CanTransformFileContent read rescan the list.
		/// </summary>
		public void NotifyChanged() {
			SyncPair.NotifyChanged();
			this._CanTransformFileContent = null;
		}

		public SyncDirectionType SequenceDirection {
			get {
				return this._SequenceDirection;
			}
			set {
				if (this._SequenceDirection == value) { // no change
					return;
				}

				// Only the two one-way values are accepted, because TransformLoop and Test derive
				// a single forward order and its exact reverse from this value.
				switch (value) {
					case SyncDirectionType.LeftToRight:
					case SyncDirectionType.RightToLeft:
						break;
					default:
						throw new Exception("Direction must be one way");
				}

				this._SequenceDirection = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Maps the sequence direction to the side it starts from: LeftToRight gives Left,
		/// RightToLeft gives Right.
		/// </summary>
		public Side PrimaryFileNameSide {
			get {
				switch (SequenceDirection) {
					case SyncDirectionType.LeftToRight:
						return Side.Left;
					case SyncDirectionType.RightToLeft:
						return Side.Right;
					default:
						throw new Exception("Invalid SequenceDirection");
				}
			}
		}

		/// <summary>
		/// Yields, in list order, the transforms whose transformer reports that it changes file
		/// content; name-only transforms are skipped.
		/// </summary>
		private IEnumerable<SyncTransform> GetTransformsThatTransformContent() {
			foreach (SyncTransform Transform in this) {
				if (Transform.SyncTransformer.CanTransformFileContent) {
					yield return Transform;
				}
			}
		}

		/// <summary>
		/// True when at least one content transform exists. The scan stops at the first hit, and
		/// the answer stays cached until NotifyChanged clears it.
		/// </summary>
		public bool CanTransformFileContent {
			get {
				if (!this._CanTransformFileContent.HasValue) {
					this._CanTransformFileContent = false;
					foreach (SyncTransform Transform in GetTransformsThatTransformContent()) {
						this._CanTransformFileContent = true;
						break;
					}
				}
				return this._CanTransformFileContent.Value;
			}
		}

		/// <summary>
		/// A content transform whose own direction differs from the requested one would have to run
		/// in reverse, so any such transform that is not reversible makes the direction impossible.
		/// With no content transforms, every direction is allowed.
		/// </summary>
		public bool CanTransformInDirection(SyncDirectionType Direction) {
			foreach (SyncTransform Transform in GetTransformsThatTransformContent()) {
				if (Transform.Direction != Direction && !Transform.SyncTransformer.ReversableFileContent) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True only when every content transform says its reverse gives back identical content;
		/// Test uses this to decide whether to compare the round-trip file byte for byte.
		/// </summary>
		public bool ReversedFileContentIsIdentical() {
			bool Result = true;
			foreach (SyncTransform Transform in GetTransformsThatTransformContent()) {
				if (!Transform.SyncTransformer.ReversedFileContentIsIdentical) {
					return false;
				}
			}
			return Result;
		}

		// Collection overrides

		protected override void InsertItem(int index, SyncTransform item) {
			// Parent is set after the base insert. Collection.Add also arrives here, so
			// deserialized transforms get their parent and a change notice too.
			base.InsertItem(index, item);
			item.Parent = this;
			NotifyChanged();
		}

		protected override void SetItem(int index, SyncTransform item) {
			base.SetItem(index, item);
			item.Parent = this;
			NotifyChanged();
		}

		protected override void RemoveItem(int index) {
			// Parent is cleared before the item leaves the list, while this[index] still refers to
			// it.
			this[index].Parent = null;
			base.RemoveItem(index);
			NotifyChanged();
		}

		protected override void ClearItems() {
			base.ClearItems();
			NotifyChanged();
		}
		
		// ISupportsObjectGenericSerializer

		public void GenericSerialize(ObjectGenericSerializer Serializer) {
			// Writes the direction first, then each transform's own section in list order, all
			// inside one SyncTransforms section.
			Serializer.StartSection("SyncTransforms");
			Serializer.NameValue("Direction", this.SequenceDirection.ToString());
			foreach (SyncTransform SyncTransform in this) {
				SyncTransform.GenericSerialize(Serializer);
			}

			Serializer.EndSection();
		}

		public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer) {
			DeSerializer.ReadSectionStart("SyncTransforms");
			ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
			// Reads until the end of the SyncTransforms section. Nested sections named
			// SyncTransform become new transforms, and other sections are read past. Name-value
			// items are read but only Direction is used. Any other item type throws.
			while (Item.Type != ObjectGenericDeSerializerItemType.EndSection) {
				switch (Item.Type) {
					case ObjectGenericDeSerializerItemType.StartSection:
						switch (Item.Name) {
							case "SyncTransform":
								// The deserializer is passed on still positioned at this section
								// start; base.Add goes through InsertItem, which sets Parent and
								// calls NotifyChanged.
								SyncTransform NewSyncTransform = new SyncTransform();
								NewSyncTransform.GenericDeSerialize(DeSerializer);
								base.Add(NewSyncTransform);
								break;
							default:
								DeSerializer.ReadItem(); // skip this item
								DeSerializer.ReadPastEndSection();	// skip to end of this section
								break;
						}
						break;
					case ObjectGenericDeSerializerItemType.NameValue:
						Item = DeSerializer.ReadItem();
						switch (Item.Name) {
							case "Direction":
								// Going through the setter means an unknown name throws in
								// Enum.Parse and a two-way value throws in the setter.
								this.SequenceDirection = (SyncDirectionType)Enum.Parse(typeof(SyncDirectionType), Item.ValueAsString);
								break;
						}
						break;
					default:
						throw new Exception("Invalid item type");
				}
				Item = DeSerializer.PeekItem();
			}
			DeSerializer.ReadEndSection();
		}

		/// <summary>
		/// Sends the sample file's folder name, file name and content through the chain in the
		/// sequence direction and back again, writing each step and error to ReportText. Each stage
		/// catches its own failure, so later stages still run and the report lists every problem.
		/// The result is true only if nothing failed and the round trip matched.
		/// </summary>
		public bool Test(string SourceFileName, out string ReportText) {
			StringBuilder ReportStringBuilder = new StringBuilder();
			bool Result = true;

			var SourceFilePath = FileTools.GetFilePath(SourceFileName);
			string SourceDrive = FileTools.GetFileDrive(SourceFileName);
			// The drive or root is split off so only the relative folder path is transformed, then
			// put back for display and comparison. For example, a path such as /a/b becomes root /
			// and relative a/b.
			if (!string.IsNullOrEmpty(SourceDrive)) {
				SourceDrive += Path.DirectorySeparatorChar;
				SourceFilePath = SourceFilePath.Substring(SourceDrive.Length, SourceFilePath.Length - SourceDrive.Length);
			}
			// A path rooted without a drive, as on Linux, has its root separator taken off and
			// added back in the same way.
			else if (SourceFilePath.StartsWith(Path.DirectorySeparatorChar.ToString())) {
				SourceDrive = Path.DirectorySeparatorChar.ToString();
				SourceFilePath = SourceFilePath.Substring(1);
			}
			string SourceFileNameNoPath = FileTools.GetFileName(SourceFileName);

			SyncDirectionType ReverseDirection;
			// The reverse direction is needed for the return trip through the same chain.
			switch (this.SequenceDirection) {
				case SyncDirectionType.LeftToRight:
					ReverseDirection = SyncDirectionType.RightToLeft;
					break;
				case SyncDirectionType.RightToLeft:
					ReverseDirection = SyncDirectionType.LeftToRight;
					break;
				default:
					throw new Exception("Invalid SequenceDirection");
			}
			ReportStringBuilder.AppendLine("Source file: " + SourceFileName);
			string TransformedPath = null;
			try {
				TransformedPath = this.TransformDirName(SourceFilePath, this.SequenceDirection);
				// The drive is restored so SourceFilePath can later be compared with
				// ReversedFilePath, which gets the same prefix.
				SourceFilePath = SourceDrive + SourceFilePath;
			} catch (Exception e) {
				Result = false;
				ReportStringBuilder.AppendLine();
				ReportStringBuilder.AppendLine("*** Error transforming folder name: " + e.Message + " ***");
			}

			string TransformedFileNameNoPath = null;
			try {
				TransformedFileNameNoPath = this.TransformFileName(SourceFileNameNoPath, this.SequenceDirection);
			} catch (Exception e) {
				Result = false;
				ReportStringBuilder.AppendLine();
				ReportStringBuilder.AppendLine("*** Error transforming file name: " + e.Message + " ***");
				TransformedFileNameNoPath = null;
			}
			ReportStringBuilder.AppendLine();
			ReportStringBuilder.AppendLine("Destination file name would be: " + FileTools.CombinePath(SourceDrive + TransformedPath, TransformedFileNameNoPath));
			
			string ReversedFilePath = null;
			try {
				// The transformed relative path is reversed and the drive added back, so a correct
				// round trip gives exactly the restored SourceFilePath.
				ReversedFilePath = SourceDrive + this.TransformDirName(TransformedPath, ReverseDirection);
			} catch (Exception e) {
				Result = false;
				ReportStringBuilder.AppendLine();
				ReportStringBuilder.AppendLine("*** Error reverse transforming folder name: " + e.Message + " ***");
			}

			string ReversedFileName = null;
			try {
				ReversedFileName = this.TransformFileName(TransformedFileNameNoPath, ReverseDirection);
			} catch (Exception e) {
				Result = false;
				ReportStringBuilder.AppendLine();
				ReportStringBuilder.AppendLine("*** Error reverse transforming file name: " + e.Message + " ***");
				ReversedFileName = null;
			}
			ReportStringBuilder.AppendLine();
			ReportStringBuilder.AppendLine("Source file name transformed back from destination to source would be: " + FileTools.CombinePath(ReversedFilePath, ReversedFileName));
			// Both checks are exact string matches; a null left by a failed step never equals the
			// source, so it also shows up as a mismatch.
			if (ReversedFilePath != SourceFilePath) {
				Result = false;
				ReportStringBuilder.AppendLine("*** Reversed folder name does not match source ***");
			}
			if (ReversedFileName != SourceFileNameNoPath) {
				Result = false;
				ReportStringBuilder.AppendLine("*** Reversed file name does not match source ***");
			}

			// Content is tested only if some transform changes it. The forward output goes to one
			// fresh temp folder and the reversed output to another, and both folders are deleted
			// in the finally block even after errors.
			if (this.CanTransformFileContent) {
				string TempFolderName = FileTools.MakeTempDir();
				string ReverseTransferFolderName = FileTools.MakeTempDir();

				try {
					// If the name transform failed, the original file name is used so the content
					// test can still run.
					string TransferedFileName = FileTools.CombinePath(TempFolderName, TransformedFileNameNoPath ?? SourceFileNameNoPath);
					bool ContentTransformOk = false;

					if (this.CanTransformInDirection(SequenceDirection)) {
						try {
							this.TransformFileContent(SourceFileName, TransferedFileName, SequenceDirection);
							ContentTransformOk = true;
							ReportStringBuilder.AppendLine();
							ReportStringBuilder.AppendLine("Transformed file content");
						} catch (Exception e) {
							Result = false;
							ReportStringBuilder.AppendLine("*** Error transforming file content: " + e.Message + " ***");
						}
					} else {
						ReportStringBuilder.AppendLine("Transform does not allow file content to be transformed in direction: " + StrTools.IdentifierToNiceName(SequenceDirection.ToString()));
					}
					// The reverse step runs only after a successful forward step, because it reads
					// the forward output file.
					if (ContentTransformOk) {
						if (this.CanTransformInDirection(ReverseDirection)) {
							string ReversedFileName2 = FileTools.CombinePath(ReverseTransferFolderName, ReversedFileName ?? SourceFileNameNoPath);
							try {
								this.TransformFileContent(TransferedFileName, ReversedFileName2, ReverseDirection);
								ReportStringBuilder.AppendLine();
								ReportStringBuilder.AppendLine("Reverse transformed file content");
							} catch (Exception e) {
								Result = false;
								ReportStringBuilder.AppendLine();
								ReportStringBuilder.AppendLine("*** Error reverse transforming file content: " + e.Message + " ***");
							}
							// A byte comparison is made only when every content transformer
							// promises identical reversed content; a CompareFiles result of -1
							// counts as a match.
							if (ReversedFileContentIsIdentical()) {
								bool Identical = true;
								try {
									Identical = FileTools.CompareFiles(SourceFileName, ReversedFileName2, true) == -1;
								} catch (Exception e) {
									Result = false;
									ReportStringBuilder.AppendLine();
									ReportStringBuilder.AppendLine("*** Error comparing file content: " + e.Message + " ***");
								}
								if (Identical) {
									ReportStringBuilder.AppendLine();
									ReportStringBuilder.AppendLine("Reverse transformed file content matches the original");
								} else {
									Result = (false);
									ReportStringBuilder.AppendLine();
									ReportStringBuilder.AppendLine("*** Source file content does not match transformed and reversed content ***");
								}
							}
						} else {
							ReportStringBuilder.AppendLine("Transform does not allow file content to be transformed in direction: " + StrTools.IdentifierToNiceName(ReverseDirection.ToString()));
						}
					}
				} finally {
					FileTools.DeleteDirectory(TempFolderName, true);
					FileTools.DeleteDirectory(ReverseTransferFolderName, true);
				}
			}

			ReportText = ReportStringBuilder.ToString();
			return Result;
		}

		/// <summary>
		/// Gives the order in which a chain runs: list order when the requested direction is the
		/// sequence direction, otherwise reverse list order, so a return trip undoes the last step
		/// first. With TransformContent set, name-only transforms are left out. Example: with
		/// sequence LeftToRight and list [A, B], a LeftToRight request yields A, B and a
		/// RightToLeft request yields B, A.
		/// </summary>
		private IEnumerable<SyncTransform> TransformLoop(SyncDirectionType TransformDirection, bool TransformContent = false) {
			if (TransformDirection == this.SequenceDirection) {
				foreach (SyncTransform Transform in this) {
					if (!TransformContent || Transform.SyncTransformer.CanTransformFileContent) {
						yield return Transform;
					}
				}
			} else {
				for (int i = this.Count - 1; i >= 0; i--) {
					if (TransformContent && !this[i].SyncTransformer.CanTransformFileContent) {
						continue;
					}
					yield return this[i];
				}
			}
		}

		/// <summary>
		/// Each transform whose own direction equals the request is applied forward, and the rest
		/// in reverse. Example: with sequence LeftToRight, A set LeftToRight and B set RightToLeft,
		/// a LeftToRight request gives B reversed after A forward. A RightToLeft request gives A
		/// reversed after B forward. A failure is rethrown with the direction, the name as far as
		/// it got and the shared advice, keeping the inner exception.
		/// </summary>
		public string TransformFileName(string FileName, SyncDirectionType TransformDirection) {
			try {
				foreach (SyncTransform Transform in TransformLoop(TransformDirection)) {
					if (Transform.Direction == TransformDirection) {
						FileName = Transform.SyncTransformer.TransformFileName(FileName);
					} else {
						FileName = Transform.SyncTransformer.ReverseTransformFileName(FileName);
					}
				}
			} catch (Exception e) {
				throw new Exception("Cannot transform file name from " + StrTools.IdentifierToNiceName(TransformDirection.ToString()) + ":" + FileName + "\r\n\r\n" + TransformFailureMessage, e);
			}
			return FileName;
		}

		/// <summary>
		/// Same chain as TransformFileName, but calling each transformer's folder-name methods.
		/// </summary>
		public string TransformDirName(string DirName, SyncDirectionType TransformDirection) {
			try {
				foreach (SyncTransform Transform in TransformLoop(TransformDirection)) {
					if (Transform.Direction == TransformDirection) {
						DirName = Transform.SyncTransformer.TransformDirName(DirName);
					} else {
						DirName = Transform.SyncTransformer.ReverseTransformDirName(DirName);
					}
				}
			} catch (Exception e) {
				throw new Exception("Cannot transform folder name from " + StrTools.IdentifierToNiceName(TransformDirection.ToString()) + ":" + DirName + "\r\n\r\n" + TransformFailureMessage, e);
			}
			return DirName;
		}

		/// <summary>
		/// Applies only the content transforms, in TransformLoop order, feeding each step's output
		/// file to the next step. It throws at once when no transform changes content.
		/// </summary>
		public void TransformFileContent(string SourceFileName, string DestFileName, SyncDirectionType TransformDirection) {
			if (!this.CanTransformFileContent) {
				throw new Exception("Cannot transform file content");
			}
			try {
				bool SourceIsTemp = false;
				bool NextDestIsTemp = false;
				string Source = SourceFileName;
				string Dest;

				List<SyncTransform> TransformList = new List<SyncTransform>(TransformLoop(TransformDirection, true));

				// With one step, the transformer writes straight to DestFileName; with more, the
				// first output is a temp file.
				if (TransformList.Count > 1) {
					Dest = FileTools.MakeTempFile();
					NextDestIsTemp = true;
				} else {
					Dest = DestFileName;
				}

				try {
					int Index = 0;
					int Remaining = TransformList.Count;
					foreach (SyncTransform Transform in TransformList) {
						if (Transform.Direction == TransformDirection) {
							Transform.SyncTransformer.TransformFileContent(Source, Dest);
						} else {
							Transform.SyncTransformer.ReverseTransformFileContent(Source, Dest);
						}
						// After each step, the previous input is deleted if it was a temp file,
						// and the output becomes the next input. The next output is a new temp
						// file while Index is below Count - 2, otherwise DestFileName. Example
						// with three steps: source to temp1; temp1 to temp2, deleting temp1; temp2
						// to DestFileName, deleting temp2.
						if (Remaining > 0) {
							if (SourceIsTemp) {
								FileTools.DeleteFile(Source);
							}
							Source = Dest;

							SourceIsTemp = NextDestIsTemp;

							if (Index < TransformList.Count - 2) {
								Dest = FileTools.MakeTempFile();
								NextDestIsTemp = true;
							} else {
								Dest = DestFileName;
								NextDestIsTemp = false;
							}
						}
						Index++;
						Remaining--;
					}
				} finally {
					// On success both flags end false, so nothing is deleted here. After a failure
					// these remove the temp input and temp output of the step that broke.
					if (SourceIsTemp) {
						FileTools.DeleteFile(Source);
					}
					if (NextDestIsTemp) {
						FileTools.DeleteFile(Dest);
					}
				}
			} catch (Exception e) {
				throw new Exception("Cannot transform file content from " + StrTools.IdentifierToNiceName(TransformDirection.ToString()) + ":" + SourceFileName + "\r\n\r\n" + TransformFailureMessage, e);
			}

			// Reached only after the whole chain succeeds; gives the destination the source's
			// last-write time.
			FileTools.SetFileLastWriteTimeUtc(DestFileName, FileTools.GetFileInfo(SourceFileName, true).LastWriteTimeUtc);
		}

		public override string ToString() {
			StringBuilder ReportString = new StringBuilder();
			// An empty list gives an empty string. Otherwise an arrow shows the direction, and
			// each transform follows on a numbered line starting at 1.
			if (this.Count == 0) {
				return ReportString.ToString();
			}
			ReportString.Append("Transforms: Sequence direction: ");
			switch (this.SequenceDirection) {
				case SyncDirectionType.LeftToRight:
					ReportString.Append("-->");
					break;
				case SyncDirectionType.RightToLeft:
					ReportString.Append("<--");
					break;
			}
			ReportString.AppendLine();
			int LineNumber = 1;
			foreach (SyncTransform Transform in this) {
				ReportString.AppendLine(LineNumber.ToString() + ": " + Transform.ToString());
				LineNumber++;
			}
			return ReportString.ToString();
		}

	}
}
