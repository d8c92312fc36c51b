/*
 * Describes a dialog identified by a fixed Guid instead of a fresh one, so Model equality treats
 * every instance built for the same dialog as the same. Instances come from
 * CreateTestAlreadyDoneDialog, and AllIDs enumerates the known fixed IDs.
 */
using CalroLio.Bradarex.Library.Interfaces;
using System;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class RemovableDialog : Model
    {
        public string Title { get; }

        public string Content { get; }

        public bool HasContent
        {
            get
            {
                return Content != null;
            }
        }

        /// <summary>
        /// The inherited Model.ID, so Equals and GetHashCode use the dialog's fixed ID.
        /// </summary>
        public Guid ID { get => base.ID; private set => base.ID = value; }

        /// <param name="content">Aimed to used in <see cref="Xamarin.Essentials.DisplayAlert(string, string, string)"/></param>
        protected RemovableDialog(Guid id, string title, string content)
        {
            // Replaces the random Guid assigned by Model, so the dialog's identity is the given
            // id.
            ID = id;

            Title = title;
            Content = content;
        }

        internal static RemovableDialog CreateTestAlreadyDoneDialog(Test test)
        {
            // The content fills the localized template with the test's date string.
            return new RemovableDialog(TestAlreadyDoneDialogID, Resources.Strings.dialog_do_test_title,
                                                                string.Format(Resources.Strings.dialog_do_test_content_done, test.DateString_DMYNumbers));
        }

        internal static IEnumerable<Guid> AllIDs
        {
            get
            {
                // Yields the single known ID each time it is enumerated.
                yield return TestAlreadyDoneDialogID;
            }
        }

        #region Inclosures

        internal static Guid TestAlreadyDoneDialogID = new Guid("D6E14E14-105E-4F3B-9BBC-A41EB556345B");

        #endregion
    }
}
