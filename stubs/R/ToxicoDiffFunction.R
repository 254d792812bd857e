# Stand-in for the ToxicoDiffusion engine's function file: helpers that read the data text named
# in rVars, fit each dose group's response over time by least squares (response = a + b * time),
# bootstrap the slope over animals, and draw the graphs as PNG files. Base R only; prints nothing.

# Reads the tab-separated data text and returns id, dose, time and response columns. Columns are
# found by the Header.ANID/DOSE/TIME/RESP names in the info list (spaces written as '_').
tdReadData <- function(info) {
  d <- read.delim(info$DataText, check.names = FALSE, stringsAsFactors = FALSE)
  codes <- c(id = "ANID", dose = "DOSE", time = "TIME", resp = "RESP")
  cols <- sapply(codes, function(k) {
    h <- info[[paste0("Header.", k)]]
    h <- if (is.null(h)) "" else gsub(" ", "_", h)
    if (!(h %in% names(d))) stop("data text has no column for ", k, " ('", h, "')")
    h
  })
  out <- data.frame(id = as.character(d[[cols["id"]]]), dose = as.numeric(d[[cols["dose"]]]),
                    time = as.numeric(d[[cols["time"]]]), resp = as.numeric(d[[cols["resp"]]]))
  out <- out[complete.cases(out), ]
  if (nrow(out) < 2) stop("fewer than two complete rows in ", info$DataText)
  out[order(out$dose, out$id, out$time), ]
}

# Fits response on time within one dose group; a group seen at a single time gets a flat line.
tdFitGroup <- function(g) {
  if (length(unique(g$time)) > 1) lm(resp ~ time, data = g) else lm(resp ~ 1, data = g)
}

# Fits every dose group; returns the fits, a coefficient table and the data with fitted values and
# residuals added.
tdFit <- function(d) {
  doses <- sort(unique(d$dose))
  fits <- lapply(doses, function(x) tdFitGroup(d[d$dose == x, ]))
  tab <- do.call(rbind, lapply(seq_along(doses), function(i) {
    f <- fits[[i]]; s <- summary(f); cf <- s$coefficients; g <- d[d$dose == doses[i], ]
    slope <- if ("time" %in% rownames(cf)) cf["time", 1:2] else c(0, NA)
    data.frame(dose = doses[i], animals = length(unique(g$id)), obs = nrow(g),
               intercept = cf[1, 1], se.intercept = cf[1, 2], slope = slope[1], se.slope = slope[2],
               resid.sd = s$sigma, r.squared = s$r.squared)
  }))
  d$fitted <- NA; d$resid <- NA
  for (i in seq_along(doses)) {
    k <- d$dose == doses[i]
    d$fitted[k] <- fitted(fits[[i]]); d$resid[k] <- residuals(fits[[i]])
  }
  list(doses = doses, fits = fits, table = tab, data = d)
}

# Bootstrap of each dose group's slope: animals are resampled with replacement within the group.
tdBoot <- function(d, doses, nBoot = 200, seed = 20) {
  set.seed(seed)
  sapply(doses, function(x) {
    g <- d[d$dose == x, ]; ids <- unique(g$id)
    replicate(nBoot, {
      pick <- sample(ids, length(ids), replace = TRUE)
      b <- do.call(rbind, lapply(pick, function(a) g[g$id == a, ]))
      cf <- coef(tdFitGroup(b))
      if ("time" %in% names(cf) && !is.na(cf["time"])) cf[["time"]] else 0
    })
  })
}

# Opens a PNG device on the exact file name given (no extension added), runs the drawing code,
# and closes the device.
tdGraph <- function(file, draw) {
  png(filename = file, width = 640, height = 480, type = "cairo")
  on.exit(invisible(dev.off()))
  draw()
  invisible(NULL)
}
