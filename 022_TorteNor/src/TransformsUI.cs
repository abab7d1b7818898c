using System;
using System.Drawing;
using LorneTor;

namespace TorteNor
{
    /// <summary>
    /// Links each transform type's shared info to its setup form, help page and location images.
    /// The links are made on first use, so they are in place before any setup form is opened.
    /// </summary>
    public static class TransformsUI
    {
        static TransformsUI()
        {
            TransformTypeInfo I;

            //--------------------------------

            I = Transforms.GetInfo(typeof(EncryptTransformer));
            I.SetupFormType = typeof(TransformEncryptForm);
            I.HelpTopicId = HelpTopics.TransformEncrypt;
            I.LocationImageSmall = Properties.Resources.Padlock16;
            I.LocationImageLarge = Properties.Resources.Padlock32;

            //--------------------------------

            I = Transforms.GetInfo(typeof(ZipTransformer));
            I.SetupFormType = typeof(TransformZipForm);
            I.HelpTopicId = HelpTopics.TransformZip;
            I.LocationImageSmall = Properties.Resources.WinZip16;
            I.LocationImageLarge = Properties.Resources.WinZip32;

            //--------------------------------

            I = Transforms.GetInfo(typeof(FindReplaceTransformer));
            I.SetupFormType = typeof(TransformFindReplaceForm);
            I.HelpTopicId = HelpTopics.TransformFindReplace;

            //--------------------------------

            I = Transforms.GetInfo(typeof(CmdLineTransformer));
            I.SetupFormType = typeof(TransformCmdLineForm);
            I.HelpTopicId = HelpTopics.TransformCommandLine;
        }

        /// <summary>
        /// A new setup form for the transformer class; throws for a class with no setup form.
        /// </summary>
        public static TransformSetupBaseForm CreateSetupForm(Type SyncTransformerClass)
        {
            TransformTypeInfo Info = Transforms.GetInfo(SyncTransformerClass);
            if (Info.SetupFormType == null)
                throw new Exception("No setup form for transform class: " + SyncTransformerClass);
            return (TransformSetupBaseForm)Activator.CreateInstance(Info.SetupFormType);
        }

        /// <summary>
        /// The image drawn over a location that holds transformed copies: the last transform
        /// writing to that side with an image wins. Null when no transform writes to that side.
        /// </summary>
        public static Image GetLocationImage(SyncTransforms PairTransforms, SyncPairImageSize Size, bool Left)
        {
            Image Result = null;
            foreach (SyncTransform Transform in PairTransforms)
            {
                // A left to right transform writes its output on the right.
                bool WritesLeft = Transform.Direction == SyncDirectionType.RightToLeft;
                if (WritesLeft != Left)
                    continue;

                Image Image = Transform.SyncTransformer.GetDestImage(Size);
                if (Image == null)
                {
                    TransformTypeInfo Info = Transforms.GetInfo(Transform.SyncTransformerClass);
                    Image = (Size == SyncPairImageSize.Small) ? Info.LocationImageSmall : Info.LocationImageLarge;
                }
                if (Image != null)
                    Result = Image;
            }
            return Result;
        }
    }
}
