/*
 * Removes network image entries from the USB drive's encrypted network configuration and from the
 * two on-screen grids. The grid click handlers record the user's choices: one drops an entry from
 * ConfigUrl and its row, and the other queues a "SERVER=" line in NetworkDeleteList and removes
 * the row. DeleteNetworkImage later decrypts networkconfig, strips the five-line blocks whose
 * lines match the queue, drops matching names from networkpath.txt, and re-encrypts the rest
 * through a temporary networkconfigdec.txt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace USBImagingTool
{
	public partial class FrmImagePush : UserControl
	{
		private void DeleteNetworkImage()
		{
			// Read once before the loop, so this keeps the original names even after
			// networkpath.txt is rewritten below; the read throws if the file is missing.
			string[] networkPaths = File.ReadAllLines(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt");
			if (File.Exists(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig"))
			{
				FileInfo fileInfo = new FileInfo(".\\initrd\\initrdx.pxe");
				// The length of initrdx.pxe, as a decimal string, is what EncryptionHandler is
				// built from for both Decrypt and Encrypt, so that same file must be present for
				// the rewrite.
				string fileSize = Convert.ToString(fileInfo.Length);
				EncryptionHandler encryptionHandler = new EncryptionHandler(fileSize);
				string encryptedConfig = File.ReadAllText(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig");

				// Content shorter than 200 characters is never decrypted; the file is deleted and
				// the task completes.
				if (encryptedConfig.Length < 200)
				{
					File.Delete(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig");
					this.CompleteTask();
					return;
				}

				string decryptedConfig = encryptionHandler.Decrypt(encryptedConfig);
				// Drops one trailing "\n" so the split yields no extra empty line, e.g. "A\nB\n\n"
				// becomes "A\nB\n".
				if (decryptedConfig.EndsWith("\n\n"))
				{
					decryptedConfig = decryptedConfig.Substring(0, decryptedConfig.LastIndexOf("\n"));
				}
				List<string> configLines = decryptedConfig.Split(new string[]
				{
					"\n"
				}, StringSplitOptions.None).ToList<string>();
				// Fewer than seven lines, or an empty grid, removes the whole networkconfigfiles
				// folder, networkpath.txt included.
				if (configLines.Count < 7 || this.NetworkImagesDataGrid.Rows.Count < 1)
				{
					Directory.Delete(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles", true);
					this.CompleteTask();
				}
				else
				{
					// Only list lines exactly equal to an entry in NetworkDeleteList match, each
					// at most once. The matches are taken first, as configLines shrinks in the loop.
					foreach (string networkDeleteEntry in configLines.Intersect(this.NetworkDeleteList).ToList())
					{
						try
						{
							// The image name is the text between the first '=' and the next one.
							string networkImgName = networkDeleteEntry.Split(new char[]
							{
								'='
							})[1];

							LogHandler.LogMessage("Deleting Image {" + networkImgName + "} from the USB");

							int index = configLines.IndexOf(networkDeleteEntry);
							// A block is the matched SERVER= line plus the four lines after it.
							configLines.RemoveRange(index, 5);
							for (int i = 0; i < networkPaths.Length; i++)
							{
								if (networkImgName == networkPaths[i])
								{
									// networkpath.txt is replaced by a temp file holding every
									// line except those equal to the name.
									string tempFileName = Path.GetTempFileName();
									IEnumerable<string> networkPathLines = File.ReadLines(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt");
									IEnumerable<string> remainingPaths = networkPathLines.Where(line => line != networkImgName);
									File.WriteAllLines(tempFileName, remainingPaths);
									File.Delete(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt");
									File.Move(tempFileName, this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkpath.txt");
								}
							}
						}
						catch (IndexOutOfRangeException)
						{
						}
					}

					// Every remaining line is written with "\n", so an empty last element from the
					// split leaves "\n\n" at the end, trimmed below.
					foreach (string configLine in configLines)
					{
						File.AppendAllText(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt", configLine + "\n");
					}
					configLines.Clear();
					string rewrittenConfig = File.ReadAllText(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt");
					if (rewrittenConfig.EndsWith("\n\n"))
					{
						rewrittenConfig = rewrittenConfig.Substring(0, rewrittenConfig.LastIndexOf("\n"));
					}
					// Re-encrypts with the same handler, then deletes the plain-text copy.
					File.WriteAllText(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfig", encryptionHandler.Encrypt(rewrittenConfig));
					File.Delete(this.ImgDataDrvDest.ImagePartitionDrive + "\\networkconfigfiles\\networkconfigdec.txt");
					this.SetPgrsBarToEnd(true, "Deleted Images from USB");
					this.CompleteTask();
					this.TaskComplete = "true";
				}
			}
		}

		private void NetworkImagesGrid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				string cellText = this.NetworkImagesGrid.Rows[e.RowIndex].Cells[1].Value.ToString();
				// Cell 1 holds the name followed by "\r\n"; the name is the text before it, and a
				// cell without "\r\n" throws, ending in the message box.
				string networkImgNameFromGrid = cellText.Substring(0, cellText.IndexOf("\r\n"));
				this.lblPath.Text = "";
				if (this.NetworkImagesGrid.CurrentCell.ColumnIndex.Equals(3))
				{
					if (this.NetworkImagesGrid.Rows.Count > 0)
					{
						string url = "";
						// The last entry containing the name, ignoring case, wins; with no match
						// url stays "" and Remove changes nothing unless ConfigUrl holds an empty
						// entry.
						foreach (string networkConfigItem in this.ConfigUrl)
						{
							if (networkConfigItem.Contains(networkImgNameFromGrid, StringComparison.OrdinalIgnoreCase))
							{
								url = networkConfigItem;
							}
						}
						this.ConfigUrl.Remove(url);
                        LogHandler.LogMessage("Deleting Image {" + cellText + "} from the grid");
                        this.lblHeader.Text = "Deleted:  ";
						this.lblPath.Text = networkImgNameFromGrid;
						this.NetworkImagesGrid.Rows.RemoveAt(this.NetworkImagesGrid.CurrentRow.Index);
						// With no ConfigUrl entries left there is nothing to push, so the update
						// button is disabled.
						if (this.ConfigUrl.Count < 1)
						{
							this.btnUpdateUSBKeyPush.Enabled = false;
						}
					}
				}
				else
				{
					// Any other column shows the first entry whose part before ">>>" contains the
					// name.
					foreach (string[] userData in from item in this.ConfigUrl
						select item.Split(new string[]
						{
							">>>"
						}, StringSplitOptions.None))
					{
						if (userData.Length != 0 && userData[0].Contains(networkImgNameFromGrid, StringComparison.OrdinalIgnoreCase))
						{
							this.lblHeader.Text = "My network   >    ";
							this.lblPath.Text = userData[0];
							break;
						}
					}
				}
			}
            catch (Exception)
            {
                MessageBox.Show("exception");
            }
        }

		private void NetworkImagesDataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// A click in column 2 marks a path already on the USB Drive for removal. Update then
			// passes it to DeleteNetworkImage, which matches the SERVER= line of its block.
			if (e.ColumnIndex != 2)
			{
				return;
			}
			string networkPath = this.NetworkImagesDataGrid.Rows[e.RowIndex].Cells[1].Value.ToString();
			this.NetworkDeleteList.Add("SERVER=" + networkPath);
			this.lblHeader.Text = "Deleted:  ";
			this.lblPath.Text = networkPath;
			this.NetworkImagesDataGrid.Rows.RemoveAt(e.RowIndex);
			this.btnUpdateUSBKeyPush.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
