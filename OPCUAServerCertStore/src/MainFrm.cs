/*
 * Lets a user sort the certificates in a server's store between a trusted folder and a rejected
 * folder, add new ones and delete them. MainFrm builds a CertificateManager on the chosen
 * application directory. The manager loads every .der file from both folders into CertificateInfo
 * lists, and for each action it moves, copies or deletes the file on disk before it updates its
 * lists. After every change the form rebuilds both list boxes from those lists, and the selection
 * in either box decides which certificate the detail fields and the Remove button act on.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Collections.Generic;

namespace OPCUAServerCertStore
{
    /// <summary>
    /// Wraps one certificate file. The constructor loads it from disk, so a path that is not a
    /// readable certificate throws there, and the subject and URL name are read only once, at load
    /// time.
    /// </summary>
    internal class CertificateInfo
    {
        public CertificateInfo(string certificatePath) {
            CertificatePath = certificatePath;
            Certificate = new X509Certificate2(CertificatePath);
            IssuedTo = Certificate.Subject;
            // Passing false selects the subject's name rather than the issuer's.
            ClientUri = Certificate.GetNameInfo(X509NameType.UrlName, false);
        }

        public string IssuedTo { get; internal set; }
        public string ClientUri { get; internal set; }
        public string CertificatePath { get; internal set; }
        public X509Certificate2 Certificate { get; internal set; }

        /// <summary>
        /// The list boxes label their items through ToString, so each entry shows the certificate
        /// subject.
        /// </summary>
        public override string ToString()
        {
            return IssuedTo;
        }

        /// <summary>
        /// Identity is the file path alone, so two objects loaded from the same file compare equal.
        /// Because Trust and Reject update CertificatePath, equality follows the file into its new
        /// folder.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var info = obj as CertificateInfo;
            if (info == null)
            {
                return false;
            }

            return CertificatePath == info.CertificatePath;
        }

        /// <summary>
        /// Hashes the same path that Equals compares, so equal objects always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return CertificatePath.GetHashCode();
        }
    };

    /// <summary>
    /// Owns the two store folders and keeps TrustedCertificates and RejectedCertificates in step
    /// with their contents. Trust, Reject, Import and Remove each return false on a file error
    /// instead of throwing.
    /// </summary>
    internal class CertificateManager
    {
        private string _trustedPath;
        private string _rejectedPath;

        public CertificateManager(string appDir)
        {
            // For an appDir of <dir>, this gives <dir>\trusted\certs and <dir>\rejected.
            _trustedPath = Path.Combine(appDir, "trusted", "certs");
            _rejectedPath = Path.Combine(appDir, "rejected");

            // just in case
            Directory.CreateDirectory(_trustedPath);
            // CreateDirectory does nothing when the folder already exists, so both folders are
            // present before loading.
            Directory.CreateDirectory(_rejectedPath);

            TrustedCertificates = new List<CertificateInfo>();
            RejectedCertificates = new List<CertificateInfo>();

            LoadCertificates(_trustedPath, TrustedCertificates);
            LoadCertificates(_rejectedPath, RejectedCertificates);
        }

        public List<CertificateInfo> TrustedCertificates { get; internal set; }

        public List<CertificateInfo> RejectedCertificates { get; internal set; }

        /// <summary>
        /// Refills the given list from the folder's .der files only. Files that fail to load are
        /// skipped, so the list can hold fewer entries than the folder has files.
        /// </summary>
        private void LoadCertificates(string path, List<CertificateInfo> certificates) {
            certificates.Clear();
            var dirInfo = new DirectoryInfo(path);
            if (!dirInfo.Exists)
            {
                return;
            }

            foreach (var file in dirInfo.EnumerateFiles("*.der"))
            {
                try
                {
                    certificates.Add(new CertificateInfo(file.FullName));
                }
                catch
                {
                    //not a valid certificate - ignore
                }
            }
        }

        /// <summary>
        /// The file is moved first, and the lists change only if the move succeeded. Contains keeps
        /// a duplicate entry out when the certificate is already trusted.
        /// </summary>
        public bool Trust(CertificateInfo cert)
        {
            if (MoveCertificate(cert, _trustedPath))
            {
                RejectedCertificates.Remove(cert);

                if (!TrustedCertificates.Contains(cert))
                {
                    TrustedCertificates.Add(cert);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Same steps as Trust, but toward the rejected folder.
        /// </summary>
        public bool Reject(CertificateInfo cert)
        {
            if (MoveCertificate(cert, _rejectedPath))
            {
                TrustedCertificates.Remove(cert);

                if (!RejectedCertificates.Contains(cert))
                {
                    RejectedCertificates.Add(cert);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the chosen file into the trusted folder under its own file name and adds it to
        /// the trusted list. If a file with that name is already there, it returns true without
        /// copying or adding, and the existing file is kept.
        /// </summary>
        public bool Import(string fileName) {
            try {
                var info = new CertificateInfo(fileName);
                var destFileName = Path.Combine(_trustedPath, Path.GetFileName(info.CertificatePath));
                if (File.Exists(destFileName)) {
                    return true;
                }

                File.Copy(info.CertificatePath, destFileName);
                if (File.Exists(destFileName))
                {
                    // The new entry points at the copy, not the source file, so later moves and
                    // removals act inside the store.
                    info.CertificatePath = destFileName;
                    TrustedCertificates.Add(info);
                    return true;
                }
                return false;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Deletes the file and drops the entry from the lists only once the file is gone. Calling
        /// Remove on both lists has no effect on the list that does not hold it.
        /// </summary>
        public bool Remove(CertificateInfo cert) {
            try {
                File.Delete(cert.CertificatePath);
                if (!File.Exists(cert.CertificatePath))
                {
                    TrustedCertificates.Remove(cert);
                    RejectedCertificates.Remove(cert);
                    return true;
                }
                return false;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Moves the file into destFolder, keeps its name and repoints cert at the new path. When
        /// destFolder already has a file of that name, the source is deleted instead, so the
        /// existing file stays and cert now refers to it. Success is judged by the destination file
        /// existing afterwards.
        /// </summary>
        private bool MoveCertificate(CertificateInfo cert, string destFolder)
        {
            try
            {
                var destFileName = Path.Combine(destFolder, Path.GetFileName(cert.CertificatePath));
                // since we are not overwritting, we need to get rid of excess files
                if (File.Exists(destFileName))
                {
                    File.Delete(cert.CertificatePath);
                }
                else
                {
                    File.Move(cert.CertificatePath, destFileName);
                }

                if (File.Exists(destFileName))
                {
                    cert.CertificatePath = destFileName;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    };

    public partial class MainFrm : Form
	{
		public MainFrm(string appDir)
		{
			InitializeComponent();
			Activate();

			appDir = System.IO.Path.Combine(appDir, "Config", "uaserver");
			labelAppDir.Text = appDir;
			_mgr = new CertificateManager(appDir);
			RefreshLists();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The result of Reject is ignored. The refresh shows whatever state the lists ended in.
		/// </summary>
		private void buttonReject_Click(object sender, EventArgs e)
		{
			var info = listTrusted.SelectedItem as CertificateInfo;
			if (info == null)
			{
				return;
			}

			_mgr.Reject(info);
			RefreshLists();
		}

		private void buttonTrust_Click(object sender, EventArgs e)
		{
			var info = listRejected.SelectedItem as CertificateInfo;
			if (info == null)
			{
				return;
			}

			_mgr.Trust(info);
			RefreshLists();
		}

        /// <summary>
        /// Imports into the trusted folder only. A cancelled dialog changes nothing.
        /// </summary>
        private void buttonAddCertificate_Click(object sender, EventArgs e) {
            //create dialog, filter for certificates
            var dialog = new OpenFileDialog();
            dialog.Filter = "X.509 Certificates|*.der";
            dialog.Title = "Add New Certificate";
            dialog.Multiselect = false;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _mgr.Import(dialog.FileName);
                RefreshLists();
            }
        }

        /// <summary>
        /// Rebuilds both boxes from the manager's lists. Clearing the details also resets _current,
        /// so Remove does nothing until the user selects a certificate again.
        /// </summary>
        private void RefreshLists()
		{
			listTrusted.Items.Clear();
			listTrusted.Items.AddRange(_mgr.TrustedCertificates.ToArray());

			listRejected.Items.Clear();
			listRejected.Items.AddRange(_mgr.RejectedCertificates.ToArray());

			UpdateCertificateData(null);
		}

		/// <summary>
		/// Clearing the other box raises its own SelectedIndexChanged, which returns early on a
		/// null item. The details set here stay, and only one certificate is current at a time.
		/// </summary>
		private void listTrusted_SelectedIndexChanged(object sender, EventArgs e)
		{
			var info = listTrusted.SelectedItem as CertificateInfo;
			if (info == null)
			{
				return;
			}

			listRejected.ClearSelected();
			UpdateCertificateData(info);
		}

		private void listRejected_SelectedIndexChanged(object sender, EventArgs e)
		{
			var info = listRejected.SelectedItem as CertificateInfo;
			if (info == null)
			{
				return;
			}

			listTrusted.ClearSelected();
			UpdateCertificateData(info);
		}

		/// <summary>
		/// The only place that sets _current, which buttonRemove_Click acts on. Passing null blanks
		/// both text boxes.
		/// </summary>
		private void UpdateCertificateData(CertificateInfo cert)
		{
			_current = cert;

			if (cert == null)
			{
				textIssuedTo.Text = "";
				textClientUri.Text = "";
				return;
			}

			textIssuedTo.Text = cert.IssuedTo;
			textClientUri.Text = cert.ClientUri;
		}

		/// <summary>
		/// Shared by both list boxes. The sender is the box that was clicked, and the certificate
		/// viewer opens with this form as its owner.
		/// </summary>
		private void list_DoubleClick(object sender, EventArgs e)
		{
			var list = sender as ListBox;
			if (list == null)
			{
				return;
			}

			var certInfo = list.SelectedItem as CertificateInfo;
			if (certInfo == null)
			{
				return;
			}

            X509Certificate2UI.DisplayCertificate(certInfo.Certificate, this.Handle);
		}
		
		/// <summary>
		/// Acts on _current rather than on a list selection and asks for confirmation first. On
		/// failure it only shows a message and does not refresh, so the lists stay as they were.
		/// </summary>
		private void buttonRemove_Click(object sender, EventArgs e) {
			if (_current == null) {
				return;
			}

			string message = "Are you sure you want to remove the certificate issued to <" + _current.IssuedTo + "> from the store?";
			if (System.Windows.Forms.MessageBox.Show(message, Program.PROGRAM_TITLE, MessageBoxButtons.YesNo) == DialogResult.Yes) {
				if (_mgr.Remove(_current)) {
					_current = null;
					RefreshLists();
				}
				else {
					System.Windows.Forms.MessageBox.Show("Could not remove the certificate.", Program.PROGRAM_TITLE);
				}
			}
		}

		private CertificateManager _mgr;
		private CertificateInfo _current;
	}
}
