using CreateLandReport.Models;
using NPOI.XWPF.UserModel;

namespace CreateLandReport.MyClass
{
    /// <summary>
    /// Fills a report template: each key of the dictionary, in the dictionary's order, is
    /// replaced by its value in the body's paragraphs and table cells, and each picture is put
    /// where its placeholder stands. The report is saved as /home/tdbg/proj/{projectid}/{bdcdyh}.doc.
    /// </summary>
    public class ReplaceInWord
    {
        private const string projectFolder = "/home/tdbg/proj/";
        // Pictures are shown 14 cm wide; one cm is 360000 EMU.
        private const long pictureWidth = 14 * 360000;

        public string filePath { get; set; }

        public ReplaceInWord(string modulePath, Dictionary<string, string> replaceDic, List<ImageDetails> imageDetails, string bdcdyh, Land_Project project)
        {
            XWPFDocument document;
            using (FileStream template = File.OpenRead(modulePath))
            {
                document = new XWPFDocument(template);
            }
            foreach (XWPFParagraph paragraph in Paragraphs(document.BodyElements))
            {
                // The runs' texts are read once a paragraph and kept up to date by Replace.
                IList<XWPFRun> runs = paragraph.Runs;
                List<string> texts = runs.Select(r => r.Text ?? "").ToList();
                foreach (KeyValuePair<string, string> pair in replaceDic)
                {
                    Replace(runs, texts, pair.Key, pair.Value ?? "");
                }
                foreach (ImageDetails image in imageDetails)
                {
                    XWPFRun? run = Replace(runs, texts, image.replaceWord, "");
                    if (run != null)
                    {
                        AddPicture(run, image.imagePath);
                    }
                }
            }

            string folder = Path.Combine(projectFolder, project.projectid.ToString());
            Directory.CreateDirectory(folder);
            filePath = Path.Combine(folder, bdcdyh + ".doc");
            using (FileStream output = File.Create(filePath))
            {
                document.Write(output);
            }
        }

        private static IEnumerable<XWPFParagraph> Paragraphs(IEnumerable<IBodyElement> elements)
        {
            foreach (IBodyElement element in elements)
            {
                if (element is XWPFParagraph paragraph)
                {
                    yield return paragraph;
                }
                else if (element is XWPFTable table)
                {
                    foreach (XWPFTableRow row in table.Rows)
                    {
                        foreach (XWPFTableCell cell in row.GetTableCells())
                        {
                            foreach (XWPFParagraph inner in Paragraphs(cell.BodyElements))
                            {
                                yield return inner;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every occurrence of key in a paragraph's runs, whose texts are given, also
        /// where Word has split it over several runs: the value goes into the run where the key
        /// starts, and the rest of the key is cut from the runs that follow. Returns the run of the
        /// last replacement, or null.
        /// </summary>
        private static XWPFRun? Replace(IList<XWPFRun> runs, List<string> texts, string key, string value)
        {
            XWPFRun? replaced = null;
            int from = 0;
            int index;
            while ((index = string.Concat(texts).IndexOf(key, from, StringComparison.Ordinal)) >= 0)
            {
                int end = index + key.Length;
                int offset = 0;
                int first = -1;
                for (int i = 0; i < texts.Count; i++)
                {
                    int start = offset;
                    offset += texts[i].Length;
                    if (offset <= index)
                    {
                        continue;
                    }
                    string tail = end < offset ? texts[i].Substring(end - start) : "";
                    if (first == -1)
                    {
                        first = i;
                        tail = texts[i].Substring(0, index - start) + value + tail;
                    }
                    texts[i] = tail;
                    runs[i].SetText(tail, 0);
                    if (end <= offset)
                    {
                        break;
                    }
                }
                replaced = runs[first];
                from = index + value.Length;
            }
            return replaced;
        }

        private static void AddPicture(XWPFRun run, string imagePath)
        {
            byte[] picture = File.ReadAllBytes(imagePath);
            // A PNG file gives its width and height in pixels at bytes 16 and 20.
            long width = (picture[16] << 24) | (picture[17] << 16) | (picture[18] << 8) | picture[19];
            long height = (picture[20] << 24) | (picture[21] << 16) | (picture[22] << 8) | picture[23];
            using (MemoryStream stream = new MemoryStream(picture))
            {
                run.AddPicture(stream, (int)PictureType.PNG, Path.GetFileName(imagePath), (int)pictureWidth, (int)(pictureWidth * height / width));
            }
        }
    }
}
