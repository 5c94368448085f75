#define DEBUG_PIXEL_WRITE_UP

//#define DEBUG_PIXEL_WRITE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mat = OpenCvSharp.Mat;
using OpenCvSharp;

namespace ImageApi.Mark
{
    public class Finder
    {
        public Finder() { }

        public class Detect
        {
            private Mat barcode;

            private Mat bin_barcode;

            private List<Point2f> localization_points;

            private List<Point2f> transformation_points;

            // 0.2 and 0.1
            private double eps_vertical;
            // 0.1 and 0.05
            private double eps_horizontal;

            public Detect(string fName, double eps_vertical_ = 0.2, double eps_horizontal_ = 0.1)
            {

                Mat im_rd = Cv2.ImRead(fName);
                barcode = im_rd.Clone();
                bin_barcode = new Mat();
                localization_points = new List<Point2f>();
                transformation_points = new List<Point2f>();
                eps_vertical = eps_vertical_;
                eps_horizontal = eps_horizontal_;
            }

            private static int cvRound(float value)
            {
                return (Int32)(value + (value >= 0 ? 0.5f : -0.5f));
            }

            private List<Point2f> extractVerticalLines(List<Vec3d> list_lines, double eps)
            {
                List<Vec3d> vertical_lines = new List<Vec3d>();

                List<double> test_lines = new List<double>();

                for (int i = 0; i < list_lines.Count(); i++)
                {
                    int x = cvRound((float)(list_lines[i][0] + list_lines[i][2] * 0.5f));
                    int y = cvRound((float)(list_lines[i][1]));

                    test_lines.Clear();

                    byte last_pixel = 255;
                    int temp_length = 0;
                    for (int j = y; j < bin_barcode.Rows - 1; j++)
                    {
                        byte pixel = bin_barcode.At<byte>(j + 1, x);
                        temp_length++;
                        if (pixel == last_pixel)
                        {
                            last_pixel = (byte)~last_pixel;
                            test_lines.Add(temp_length);
                            temp_length = 0;
                            if (test_lines.Count() == 3)
                            {
                                break;
                            }
                        }
                    }

                    // y coordinate to the top
                    temp_length = 0;
                    last_pixel = 255;

                    for (int j = y; j >= 1; j--)
                    {
                        byte pixel = bin_barcode.At<byte>(j-1, x);
                        temp_length++;
                        if (pixel == last_pixel)
                        {
                            last_pixel = (byte)~last_pixel;
                            test_lines.Add(temp_length);
                            temp_length = 0;
                            if (test_lines.Count() == 6)
                            {
                                break;
                            }
                        }
                    }

                    if (test_lines.Count() == 6)
                    {
                        double sum = 0.0;
                        double err = 0.0;

                        for (int k = 0; k < test_lines.Count(); k++)
                        {
                            sum += test_lines[k];
                        }

                        for (int k = 0; k < test_lines.Count(); k++)
                        {
                            if (k % 3 != 0)
                            {
                                err += Math.Abs(((double)test_lines[k] / sum) - (1.0 / 7.0));
                            }
                            else
                            {
                                err += Math.Abs(((double)test_lines[k] / sum) - (1.5 / 7.0));
                            }
                        }

                        if (err < eps)
                        {
                            vertical_lines.Add(list_lines[i]);
                        }

                    }

                }

                List<Point2f> output = new List<Point2f>();
                // possible localizations of the corners
                // more than two lines
                if (vertical_lines.Count() > 2)
                {
                    // for the start of line
                    // for the center of line line[0] + line[2] / 2, line[1]
                    for (int i = 0; i < vertical_lines.Count(); i++)
                    {
                        output.Add(new Point2f((float)(vertical_lines[i][0] + vertical_lines[i][2] * 0.5f), (float)(vertical_lines[i][1])));
                    }

                }

                return output;

            }




            List<Point2f> separateVerticalLines(List<Vec3d> list_lines)
            {
                for (int i = 1; i <= 100; i++)
                {
                    // 0.1, 0.2, ... 10.0
                    float k = (float)i * 0.1f;

                    List<Point2f> point2f_vertical_lines = extractVerticalLines(list_lines, eps_horizontal * k);
                    if (point2f_vertical_lines.Count() > 0)
                    {
                        // get one localization point
                        List<Point2f> localization_points_ = new List<Point2f>();
                        Mat labels = new Mat();
                        TermCriteria criteria = new TermCriteria(CriteriaTypes.Eps | CriteriaTypes.MaxIter, 10, 0.1);
                        double compactness = Cv2.Kmeans(InputArray.Create(point2f_vertical_lines), 3, labels, criteria, 3, KMeansFlags.PpCenters, OutputArray.Create(localization_points_));
                        double main_dist = double.MaxValue;

                        for (int j = 0; j < localization_points_.Count(); j++)
                        {
                            double dist = localization_points_[j].DistanceTo(localization_points_[(j + 1) % localization_points_.Count()]);
                            if (dist < main_dist)
                            {
                                main_dist = dist;
                            }
                        }

                        // If the point is close to another point or it belongs to the same point  => invalid
                        if (main_dist < 10)
                        {
                            continue;
                        }

                        double diff = compactness / point2f_vertical_lines.Count() / main_dist;

                        // compactness / size / distance
                        // or compactness / size < 1

                        if (diff < 1.0)
                        {
                            return point2f_vertical_lines;
                        }
                    }
                }
                return new List<Point2f>();
            }


            private List<Vec3d> searchHorizontalLines()
            {
                List<Vec3d> vec3d_vertical_lines = new List<Vec3d>();

                int num_cols = bin_barcode.Rows;
                int width = bin_barcode.Cols;
                int size_stripes = 5;

                // 1 1 3 1 1

                double[] test_stripes = new double[size_stripes];

                List<int> test_lines = new List<int>();

                for (int i = 0; i < num_cols; i++)
                {

                    test_lines.Clear();

                    unsafe
                    {
                        byte* ptr_point = (byte*)bin_barcode.Ptr(i).ToPointer();

                        // search a starting position for the stripe
                        int j = 0;
                        while (j < width)
                        {
                            if (ptr_point[j] == 0)
                            {
                                break;
                            }
                            j++;
                        }

                        if (j != width) // we found a starting point
                        {
                            test_lines.Add(j);
                            test_lines.Add(j);
                            test_lines.Add(j);
                            // search for all stipes till the end

                            byte last_pixel = 255;
                            for (int k = j; k < width; k++)
                            {
                                if (ptr_point[k] == last_pixel)
                                {
                                    last_pixel = (byte)~last_pixel;
                                    test_lines.Add(k);
                                }
                            }

                            // fix the Stripe 
                            test_lines.Add(width - 1);

                            // just calculate the error for each possible group of stripes
                            for (int k = 2; k < test_lines.Count() - 4; k += 2)
                            {
                                test_stripes[0] = (double)(test_lines[k - 1] - test_lines[k - 2]);
                                test_stripes[1] = (double)(test_lines[k] - test_lines[k - 1]);
                                test_stripes[2] = (double)(test_lines[k + 1] - test_lines[k]);
                                test_stripes[3] = (double)(test_lines[k + 2] - test_lines[k + 1]);
                                test_stripes[4] = (double)(test_lines[k + 3] - test_lines[k + 2]);

                                // calculate error
                                double sum = 0.0;
                                double err = 0.0;
                                for (int z = 0; z < size_stripes; z++)
                                {
                                    sum += test_stripes[z];
                                }

                                if (sum == 0.0)
                                continue;


                                for (int z = 0; z < size_stripes; z++)
                                {
                                    if (z != 2)
                                    {
                                        err += Math.Abs((test_stripes[z] / sum) - (1.0 / 7.0));
                                    }
                                    else
                                    {
                                        err += Math.Abs((test_stripes[z] / sum) - (3.0 / 7.0));
                                    }
                                }

                                if (err < eps_vertical)
                                {
                                    // exactly left corner
                                    vec3d_vertical_lines.Add(new Vec3d(test_lines[k - 2], i, sum));
                                }

                            }

                        }
                    }
                }
                return vec3d_vertical_lines;
            }





            public bool TransformationPoints()
            {
                bool result = false;
                using (Mat gray = new Mat())
                {
                    Cv2.CvtColor(barcode, gray, ColorConversionCodes.RGB2GRAY);
                    Cv2.AdaptiveThreshold(gray, bin_barcode, 255.0, AdaptiveThresholdTypes.GaussianC, ThresholdTypes.Binary, 19, 1);
                }
#if DEBUG_PIXEL_WRITE
                Cv2.ImShow("QR", bin_barcode);
                Cv2.WaitKey(0);
#endif
                // search horizontal lines - all of them
                // because it is easier to compare the size of "stripes"
                List<Vec3d> vec3d_vertical_lines = searchHorizontalLines();

                // with all points in mind we search for the squares with the same size of stripes
                if (vec3d_vertical_lines.Count() == 0)
                {
                    return false;
                }

                // probably lines are separated

                List<Point2f> point2f_vertical_lines = separateVerticalLines(vec3d_vertical_lines);

                if (point2f_vertical_lines.Count() == 0)
                {
                    return false;
                }

                Mat labels = new Mat();
                TermCriteria criteria = new TermCriteria(CriteriaTypes.Eps | CriteriaTypes.MaxIter, 10, 0.1);
                double compactness = Cv2.Kmeans(InputArray.Create(point2f_vertical_lines), 3, labels, criteria, 3, KMeansFlags.PpCenters, OutputArray.Create(localization_points));
                result = true;

                QRCodeDetector asd = new QRCodeDetector();

                return result;
            }

        }
    }
    public class Squares
    {
        [Conditional("DEBUG_PIXEL_WRITE_UP")]
        public static void WriteMatFolderOneLevelUp(OpenCvSharp.Mat matWrite, String fileName)
        {
            string fName_writeOut = Path.GetDirectoryName(fileName) + "\\" + "__" + Path.GetFileName(fileName);
            matWrite.ImWrite(fName_writeOut);

        }


        public static String GetShape(Point[] c)
        {
            String shape = "unidentified";
            double peri = Cv2.ArcLength(c, true);
            Point[] approx = Cv2.ApproxPolyDP(c, 0.04 * peri, true);
            if (approx.Length == 3)
            {
                shape = "triangle";
            }
            else if (approx.Length == 4)
            {
                Rect rect = Cv2.BoundingRect(approx);
                double ar = (rect.Width / (double)(rect.Height));
                if (ar >= 0.8 && ar <= 1.2)
                {
                    shape = "square";
                }
                else
                {
                    shape = "rectangle";
                }
            }
            else if (approx.Length == 5)
            {
                shape = "pentagon";
            }
            else
            {
                shape = "circle";
            }

            return shape;
        }

        public static float angle(Point pt1, Point pt2, Point pt0)
        {
            float dx1 = (pt1.X) - (pt0.X);
            float dx2, dy1, dy2;
            dx2 = (pt2.X) - (pt0.X);
            dy1 = (pt1.Y) - (pt0.Y);
            dy2 = (pt2.Y) - (pt0.Y);

            double dia = Math.Sqrt(((dx1 * dx1 + dy1 * dy1) * (dx2 * dx2 + dy2 * dy2)));
            return (float)(((dx1 * dx2 + dy1 * dy2) / dia));
        }

        // debugFname for debug write
        public List<Point[]> PicupFinder(Mat img, bool just4corners, string debugFname = null, int min_area = 900)
        {

            List<Point[]> squares = new List<Point[]>();
            int max_area = 40 * 40;


            using (Mat gray = img.CvtColor(ColorConversionCodes.RGB2GRAY))
            using (Mat bin = gray.AdaptiveThreshold(
                255,
                AdaptiveThresholdTypes.GaussianC,
                ThresholdTypes.BinaryInv, 19, 1))
            {

                foreach (Point[] c in bin.FindContoursAsArray(RetrievalModes.List, ContourApproximationModes.ApproxSimple))
                {
                    Point[] approx = Cv2.ApproxPolyDP(c, 0.04 * Cv2.ArcLength(c, true), true);
                    double a = Math.Abs(Cv2.ContourArea(approx));

             
                    if (approx.Length == 4 && a > min_area && a <= max_area && Cv2.IsContourConvex(approx))
                    {
                        float maxCosine = 0;
                        for (int j = 2; j < 5; j++)
                        {
                            // get the minimum angle between joint
                            float cosine = Math.Abs(angle(approx[j % 4], approx[j - 2], approx[j - 1]));
                            maxCosine = Math.Max(maxCosine, cosine);
                        }
                        if (maxCosine < 0.3)
                        {   
                            squares.Add(approx);
                        }
                    }

                }

            }

            if (debugFname != null)
            {
                using (Mat res = new Mat(debugFname, ImreadModes.Color))
                {
                    Cv2.DrawContours(res, squares, -1, Scalar.Red, 2);
                    WriteMatFolderOneLevelUp(res, debugFname);
                }
            }

            return squares;
        }
  

        public List<Point[]> FindSquares(string fName, int cond_area = 900)
        {
            List<Point[]> squares = new List<Point[]>();
            int max_area = 40 * 40;
            
            using (Mat src = Cv2.ImRead(fName, ImreadModes.Color))
            using (Mat gray = src.CvtColor(ColorConversionCodes.RGB2GRAY))
            using (Mat bin = gray.AdaptiveThreshold(
                255,
                AdaptiveThresholdTypes.GaussianC,
                ThresholdTypes.BinaryInv, 19, 1))
            {

                foreach (Point[] c in bin.FindContoursAsArray(RetrievalModes.List, ContourApproximationModes.ApproxSimple))
                {
                    Point[] approx = Cv2.ApproxPolyDP(c, 0.04 * Cv2.ArcLength(c, true), true);
                    double a = Math.Abs(Cv2.ContourArea(approx));
                    
                    if (approx.Length == 4 && a > cond_area && a <= max_area && Cv2.IsContourConvex(approx))
                    {
                        float maxCosine = 0;
                        for (int j = 2; j < 5; j++)
                        {
                            // get the minimum angle between joint
                            float cosine = Math.Abs(angle(approx[j % 4], approx[j - 2], approx[j - 1]));
                            maxCosine = Math.Max(maxCosine, cosine);
                        }
                        if (maxCosine < 0.3)
                        {
                            squares.Add(approx);
                        }

                    }

                }

            }

            using (Mat res = new Mat(fName, ImreadModes.Color))
            {
                Cv2.DrawContours(res, squares, -1, Scalar.Red, 2);
                WriteMatFolderOneLevelUp(res, fName);
            }

            return squares;
        }

        public List<Point> Find(string fName)
        {

            int myMaxArea = 40 * 40;
            int myMinArea = 30 * 30;

            using (Mat src = Cv2.ImRead(fName, ImreadModes.Color))
            using (Mat gray = src.CvtColor(ColorConversionCodes.RGB2GRAY))
            using (Mat bin = gray.AdaptiveThreshold(
                255,
                AdaptiveThresholdTypes.GaussianC,
                ThresholdTypes.Binary, 19, 1))

            {
                // Src Mat has the source values
                List<List<Point>> myContours = bin
                   .FindContoursAsMat(RetrievalModes.List, ContourApproximationModes.ApproxSimple)
                   .Select(c => { var approx = new List<Point>();
                          Cv2.ApproxPolyDP(c, OutputArray.Create(approx), 0.01 * c.ArcLength(true), true);
                          return approx; })
                   .Where(c => Cv2.ContourArea(c.ToArray(), false) < myMaxArea && Cv2.ContourArea(c.ToArray(), false) > myMinArea)
                   .ToList();

                Mat res = new Mat(fName, ImreadModes.Color);

                Cv2.DrawContours(res, myContours, -1, Scalar.Red, 2);

                WriteMatFolderOneLevelUp(res, fName);

                return myContours.SelectMany(c => c).ToList();
            }

        }

        public Point2f[][] FindCorners(string fName)
        {
            int myMaxArea = 40 * 40;
            int myMinArea = 30 * 30;
            using (Mat src = Cv2.ImRead(fName, ImreadModes.Color))
            using (Mat gray = src.CvtColor(ColorConversionCodes.RGB2GRAY))
            using (Mat bin = gray.AdaptiveThreshold(
                255,
                AdaptiveThresholdTypes.GaussianC,
                ThresholdTypes.BinaryInv, 19, 1))
            {

                Point2f[][] corners = bin
                .FindContoursAsMat(RetrievalModes.List, ContourApproximationModes.ApproxSimple)
                .Select(c => { var approx = new List<Point2f>();
                        Cv2.ApproxPolyDP(c, OutputArray.Create(approx), 0.01 * c.ArcLength(true), true);
                        var criteria = new TermCriteria(CriteriaTypes.Eps | CriteriaTypes.MaxIter, 100, 0.001);
                        return new {
                            Item1 = Cv2.CornerSubPix(gray, approx.Select(x => new Point2f(x.X, x.Y)).ToArray(), new Size(5, 5), new Size(-1, -1),
            criteria),
                            Item2 = Cv2.ContourArea(c.ToArray(), false)
                        };
                            })
                
                .Where(c => c.Item2 < myMaxArea && c.Item2 > myMinArea)
                .Select(x => x.Item1)
                .ToArray();

                return corners;
            }
        }
    }
}
